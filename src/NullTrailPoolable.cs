using UnityEngine;

public class NullTrailPoolable : PoolableTrail
{
    /// <summary>
    /// Declared new, not override, so it runs only through references typed NullTrailPoolable.
    /// </summary>
    public new PoolableTrail UpdatePosition(Vector3 position)
    {
        Poolable instance = Pool.GetInstance(Owner);
        if (instance != this)
        {
            return instance.GetComponent<PoolableTrail>();
        }
        return this;
	}
}

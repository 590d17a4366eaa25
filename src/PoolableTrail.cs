using UnityEngine;

/// <summary>
/// Pooled trail renderer that follows a food object. On claim, its width is set from the food's
/// size. The owner must call UpdatePosition every frame, and the first LateUpdate that finds no
/// update since the last one gives the trail back to the pool.
/// </summary>
public class PoolableTrail : Poolable
{
    private bool used;
    private Transform trans;
    private FoodGameObject fgo;
    private TrailRenderer trail;

    #region MonoBehaviour's methods
    public void Start()
    {
        trans = transform;
        trail = GetComponent<TrailRenderer>();
    }

    public void InitVariableParamenters(GameObject owner)
    {
        fgo = owner.GetComponent<FoodGameObject>();
        // Width is 0.8 of the food's scaled x size.
        Vector3 foodSize = Vec3.UnitaryMul(fgo.Instance.rootAABBSize, fgo.Scale);
        trail.startWidth = foodSize.x * .8f;
    }

    public PoolableTrail UpdatePosition(Vector3 position)
    {
        trans.position = position;
        used = true;
        return this;
    }

    public override void NewOwner(GameObject newOwner)
    {
        // Release sets Owner to null, which skips setup because there is no food to measure.
        if (newOwner != null)
        {
            InitVariableParamenters(newOwner);
        }
    }

    /// <summary>
    /// used is cleared after each check, so missing one frame of UpdatePosition is enough to
    /// dispose the trail.
    /// </summary>
    private void LateUpdate()
    {
        if (!used)
        {
            Dispose();
        }
        used = false;
    }

    #endregion
}

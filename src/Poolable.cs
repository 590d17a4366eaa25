using UnityEngine;

/// <summary>
/// Base for pooled objects. Setting Owner first calls the virtual NewOwner hook, where _owner still
/// holds the old value, and then stores the new value. Dispose gives the object back through its
/// Pool, and does nothing when there is no owner.
/// </summary>
public class Poolable : MonoBehaviour
{
    private GameObject _owner;
    [HideInInspector]
	public Pool Pool;

    #region Properties
    [HideInInspector]
    public GameObject Owner {
        get { return _owner; }
        set {
            NewOwner(value);
            _owner = value;
        }
    }
    #endregion

    #region MonoBehaviour's methods
    protected void Dispose()
    {
        if (_owner != null) Pool.DisposeInstance(this, _owner);
    }
    #endregion

    #region Public methods
    public virtual void NewOwner(GameObject newOwner) {

    }
    #endregion
}

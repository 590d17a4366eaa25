using UnityEngine;

/// <summary>
/// Fixed-size pool of Poolable clones. Start creates AmountOfObjects copies of Prefab. GetInstance
/// hands out the first copy with no owner, and returns NullInstance when all are taken.
/// DisposeInstance frees a copy only when the caller still owns it.
/// </summary>
public class Pool : SingleBehaviour<Pool>
{
    public Poolable Prefab;
    public Poolable NullInstance;
    
    Poolable[] instances;
    public int AmountOfObjects = 1;

    #region MonoBehaviour's methods
    private void Start()
    {
        instances = new Poolable[AmountOfObjects];
        for (int i = 0; i < AmountOfObjects; i++) {
            // Each clone is placed at 9999 on every axis, out of view until it is used, and is
            // given a back-reference to this pool.
            instances[i] = Instantiate(Prefab, Vector3.one * 9999, Quaternion.identity) as Poolable;
            instances[i].Pool = this;
            instances[i].transform.parent = transform;
        }
    }

    /// <summary>
    /// Setting Owner also runs the instance's NewOwner hook. The search starts at index 0 each
    /// time, so low slots are reused first.
    /// </summary>
    public Poolable GetInstance(GameObject go) {
        for (int i = 0; i < AmountOfObjects; i++) {
            if (instances[i].Owner == null) {
                instances[i].Owner = go;
                return instances[i];
            }
        }
        return NullInstance;
    }


    public void DisposeInstance(Poolable instance, GameObject go) {
        // The owner check means a caller holding a stale reference cannot free a slot that another
        // object now owns.
        if (instance.Owner == go) instance.Owner = null;
    }
    #endregion
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An object that MatchPools hands out and takes back. The pool calls Begin when it hands the object out;
/// Return deactivates it and puts it back in its pool. An object without a pool is only deactivated.
/// </summary>
public class PoolableMonoBehaviour : MonoBehaviour
{
    /// <summary>
    /// The pool's free list this object goes back to; null when it was not made by a pool.
    /// </summary>
    internal List<PoolableMonoBehaviour> pool;

    public virtual void Begin()
    {
    }

    public virtual void Return()
    {
        gameObject.SetActive(false);

        if (pool != null && !pool.Contains(this))
        {
            pool.Add(this);
        }
    }
}

/*
 * Keeps a growable set of copies of one prefab under this object. A copy counts as free whenever
 * it is inactive, so callers take one by activating it and give it back by deactivating it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectPooler : MonoBehaviour
{
    #region Private Variables
    List<GameObject> pool;
    #endregion // Private Fields

    #region Public Variables
    public GameObject pooledObject;
    public int pooledAmount = 20;
    public bool willGrow = true;
    public int growAmount = 20;
    #endregion // Public Fields

    void Awake()
    {
        pool = new List<GameObject>();
        AddToPool(pooledAmount);
    }

    public GameObject GetPooledObject()
    {
        // After a full scan, i equals the old count, which is the index of the first copy added by
        // growing, so growAmount must be positive.
        int i = 0;
        for (; i < pool.Count; i++)
        {
            if (!pool[i].activeInHierarchy)
            {
                // Not activated here, so until the caller activates it the same object comes back.
                return pool[i];
            }
        }

        if (willGrow)
        {
            AddToPool(growAmount);
            return pool[i];
        }

        return null;
    }

    void AddToPool(int amount)
    {
        int poolCount = pool.Count;
        int targetCount = pool.Count + amount;
        for (int i = poolCount; i < targetCount; i++)
        {
            pool.Add((GameObject)Instantiate(pooledObject));
            pool[i].transform.parent = transform;
            pool[i].SetActive(false);
        }
    }

    public void DisableAll()
    {
        foreach (GameObject g in pool)
        {
            g.SetActive(false);
        }
    }

    public void SafeDisableAll()
    {
        StartCoroutine("DisableAtEndOfFrame");
    }

    IEnumerator DisableAtEndOfFrame()
    {
        // Waits for the end of the frame so objects are disabled after this frame's work and
        // rendering.
        yield return new WaitForEndOfFrame();
        DisableAll();
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools copies of prefabs loaded by resource path. Spawn2D hands out a free copy, placed and
/// active, making one more when all are out; ResetAll takes every copy back.
/// </summary>
public class OObjectMgr : Singleton<OObjectMgr>
{
    private Dictionary<string, List<GameObject>> m_pools = new Dictionary<string, List<GameObject>>();
    private Dictionary<string, Transform> m_roots = new Dictionary<string, Transform>();

    public void AddNewObject(string path, int count, string rootName)
    {
        if (!m_pools.ContainsKey(path))
        {
            GameObject root = GameObject.Find(rootName) ?? new GameObject(rootName);
            m_pools[path] = new List<GameObject>();
            m_roots[path] = root.transform;
        }

        for (int i = 0; i < count; i++)
        {
            NewObject(path);
        }
    }

    private GameObject NewObject(string path)
    {
        GameObject copy = Instantiate(Resources.Load<GameObject>(path));
        copy.SetActive(false);
        copy.transform.SetParent(m_roots[path]);
        m_pools[path].Add(copy);
        return copy;
    }

    public GameObject Spawn2D(string path, Vector3 position)
    {
        GameObject spawned = m_pools[path].Find(copy => !copy.activeSelf) ?? NewObject(path);
        spawned.transform.position = position;
        spawned.SetActive(true);
        return spawned;
    }

    public void ResetAll()
    {
        foreach (List<GameObject> pool in m_pools.Values)
        {
            foreach (GameObject copy in pool)
            {
                copy.SetActive(false);
            }
        }
    }
}

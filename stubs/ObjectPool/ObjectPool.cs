// Stand-in for the community ObjectPool utility: inactive copies of a prefab kept for reuse, keyed by prefab.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
    static readonly Dictionary<GameObject, List<GameObject>> pooled = new Dictionary<GameObject, List<GameObject>>(ReferenceEqualityComparer.Instance);
    static readonly Dictionary<GameObject, GameObject> spawned = new Dictionary<GameObject, GameObject>(ReferenceEqualityComparer.Instance);

    public static void CreatePool<T>(T prefab, int initialPoolSize = 0) where T : Component
    {
        GameObject key = prefab.gameObject;
        if (pooled.ContainsKey(key)) return;
        List<GameObject> list = new List<GameObject>();
        pooled[key] = list;
        for (int i = 0; i < initialPoolSize; i++)
        {
            GameObject go = (GameObject)Object.Instantiate(key);
            go.SetActive(false);
            list.Add(go);
        }
    }

    // Reuses a pooled copy if the prefab has a pool, else makes a new one. Without a pool the copy is not tracked.
    public static T Spawn<T>(T prefab, Vector3 position, Quaternion rotation) where T : Component
    {
        GameObject key = prefab.gameObject, go = null;
        if (pooled.TryGetValue(key, out List<GameObject> list))
        {
            list.RemoveAll(o => o == null);
            if (list.Count > 0)
            {
                go = list[list.Count - 1];
                list.RemoveAt(list.Count - 1);
            }
        }
        if (go == null) go = (GameObject)Object.Instantiate(key, position, rotation);
        else
        {
            go.transform.position = position;
            go.transform.rotation = rotation;
        }
        go.SetActive(true);
        if (list != null) spawned[go] = key;
        return go.GetComponent<T>();
    }

    public static T Spawn<T>(T prefab, Vector3 position) where T : Component => Spawn(prefab, position, Quaternion.identity);

    public static T Spawn<T>(T prefab) where T : Component => Spawn(prefab, Vector3.zero, Quaternion.identity);

    // Deactivates a spawned copy and returns it to its pool; anything else is destroyed.
    public static void Recycle<T>(T obj) where T : Component
    {
        GameObject go = obj.gameObject;
        if (spawned.Remove(go, out GameObject key) && pooled.TryGetValue(key, out List<GameObject> list))
        {
            list.Add(go);
            go.SetActive(false);
        }
        else Object.Destroy(go);
    }

    // Copies waiting in the prefab's pool.
    public static int Count<T>(T prefab) where T : Component =>
        pooled.TryGetValue(prefab.gameObject, out List<GameObject> list) ? list.FindAll(o => o != null).Count : 0;
}

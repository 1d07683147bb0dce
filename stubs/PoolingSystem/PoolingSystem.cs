// Stand-in for the Advanced Pooling System: spawns registered prefabs by name, reusing deactivated copies.
using System.Collections.Generic;
using UnityEngine;

public class PoolingSystem : MonoBehaviour
{
    static PoolingSystem instance;

    // The prefabs it can spawn, looked up by name.
    public List<GameObject> prefabs = new List<GameObject>();

    readonly Dictionary<string, List<GameObject>> copies = new Dictionary<string, List<GameObject>>();

    public static PoolingSystem Instance => instance != null ? instance : (instance = FindObjectOfType<PoolingSystem>());

    void Awake()
    {
        instance = this;
    }

    // A deactivated copy of the named prefab if there is one, else a new copy; null for an unknown name.
    public GameObject InstantiateAPS(string itemType, Vector3 itemPosition, Quaternion itemRotation)
    {
        GameObject prefab = prefabs.Find(p => p != null && p.name == itemType);
        if (prefab == null) return null;
        if (!copies.TryGetValue(itemType, out List<GameObject> list)) copies[itemType] = list = new List<GameObject>();
        list.RemoveAll(o => o == null);
        GameObject go = list.Find(o => !o.activeSelf);
        if (go == null)
        {
            go = (GameObject)Instantiate(prefab, itemPosition, itemRotation);
            list.Add(go);
        }
        else
        {
            go.transform.position = itemPosition;
            go.transform.rotation = itemRotation;
        }
        go.SetActive(true);
        return go;
    }

    // Returns a copy to the pool by deactivating it.
    public static void DestroyAPS(GameObject myObject)
    {
        myObject.SetActive(false);
    }

    // Plays the effect; particle counts are not modelled.
    public static void PlayEffect(GameObject particleEffect, int particlesAmount)
    {
        ParticleSystem ps = particleEffect.GetComponent<ParticleSystem>();
        if (ps != null) ps.Play();
    }

    public static void PlaySound(GameObject soundSource)
    {
        AudioSource source = soundSource.GetComponent<AudioSource>();
        if (source != null) source.Play();
    }
}

/*
 * Extension methods that let a component prefab call the static ObjectPool methods on itself. The
 * shorter Spawn overloads default to Vector3.zero and Quaternion.identity.
 */
using System;
using System.Linq;
using UnityEngine;

public static class ObjectPoolExtensions {
    public static void CreatePool<T>(this T prefab) where T : Component {
        ObjectPool.CreatePool<T>(prefab);
    }
    public static T Spawn<T>(this T prefab, Vector3 position, Quaternion rotation)
        where T : Component {
        return ObjectPool.Spawn<T>(prefab, position, rotation);
    }
    public static T Spawn<T>(this T prefab, Vector3 position)
        where T : Component {
        return ObjectPool.Spawn<T>(prefab, position, Quaternion.identity);
    }
    public static T Spawn<T>(this T prefab)
        where T : Component {
        return ObjectPool.Spawn<T>(prefab, Vector3.zero, Quaternion.identity);
    }
    public static void Recycle<T>(this T obj) where T : Component {
        ObjectPool.Recycle<T>(obj);
    }
    /// <summary>
    /// Count has no this parameter, so it is called as ObjectPoolExtensions.Count(prefab), not on
    /// the prefab.
    /// </summary>
    public static int Count<T>(T prefab) where T : Component {
        return ObjectPool.Count<T>(prefab);
    }
}

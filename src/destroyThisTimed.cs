/*
 * Destroys its object destroyTime seconds after Start; destroyTime defaults to 5 and is read only
 * once, so later changes have no effect.
 */
using System;
using UnityEngine;

[Serializable]
public class destroyThisTimed : MonoBehaviour
{
    public float destroyTime;

    public destroyThisTimed()
    {
        destroyTime = 5f;
    }

    public virtual void Start()
    {
        Destroy(gameObject, destroyTime);
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}

/*
 * Declares two tunable values, which the constructor sets to 6 for smokeDestroyTime and 0.05 for
 * destroySpeed; Update and Main contain no statements.
 */
using UnityEngine;

[System.Serializable]
public class FireFade : MonoBehaviour
{
    public float smokeDestroyTime;
    public float destroySpeed;
    bool destroyEnabled;
    public FireFade()
    {
        smokeDestroyTime = 6;
        destroySpeed = 0.05f;
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}

/*
 * Holds a serialized array of water area bounds; every method is empty.
 */
using UnityEngine;

[System.Serializable]
public class WaterAreas : MonoBehaviour
{
    public WaterArea[] areas;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}

using UnityEngine;

// a box that determines the bounds of an area containing all water within it
[System.Serializable]
public class WaterArea
{
    /// <summary>
    /// WaterArea is serializable, so Unity shows each area inline in the WaterAreas array.
    /// </summary>
    public Bounds bounds; // This bounds object
}

using UnityEngine;

// This script flips the normals on the surface of the water mesh when the camera enters the water, and flips
// them back when the camera exits the water.
[System.Serializable]
public class WaterFlipNormals : MonoBehaviour
{
    public CameraWaterFog cameraScript; // Reference to this script on the main camera
    public bool underwater; // Is the water underwater?

    /// <summary>
    /// Setting this true from outside reapplies the current flip on the next Update.
    /// </summary>
    public bool underwater_NeedsUpdate;

    public virtual void Start()
    {
    }

    /// <summary>
    /// Requires an object tagged MainCamera; without one the lookup throws. Until cameraScript is
    /// set, the search repeats every frame.
    /// </summary>
    public virtual void Update()
    {
        // find camera script if not already set
        if (cameraScript == null)
            cameraScript = (CameraWaterFog)GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(CameraWaterFog)); // camera script

        // update underwater status from camera script if possible
        if (cameraScript != null)
        {
            // Only a change of state sets the flag, so the scale is written once per transition,
            // not every frame.
            if (cameraScript.IsUnderwater() && !underwater) // camera just entered water
            {
                underwater = true; // water now underwater
                underwater_NeedsUpdate = true; // will do necessary cleanup below
            }
            if (!cameraScript.IsUnderwater() && underwater) // camera just left water
            {
                underwater = false; // water not underwater now
                underwater_NeedsUpdate = true; // will do necessary cleanup below
            }
        }

        // handle change and make necessary adjustments
        if (underwater_NeedsUpdate) // an update is needed
        {
            if (underwater) // camera entered water
            {
                // Flip the normals:
                Vector3 flipnormals1 = transform.localScale; // temp vector
                // Y is forced to exactly -1 or 1, so any other Y scale on this object is lost
                // after the first change.
                flipnormals1.y = -1.0f;
                transform.localScale = flipnormals1 ; // apply flip
                underwater_NeedsUpdate = false; // no more update needed
            }
            else // camera left water
            {
                // Unflip the normals:
                Vector3 flipnormals2 = transform.localScale; // temp vector
                flipnormals2.y = 1.0f;
                transform.localScale = flipnormals2; // apply flip
                underwater_NeedsUpdate = false; // no more update needed
            }
        }
    }

    public virtual void Main()
    {
    }
}

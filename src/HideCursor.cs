using UnityEngine;
using System;

[Serializable]
public class HideCursor : MonoBehaviour
{
    public bool showCursor;
    public bool lockCursor;
    public KeyCode toggleKey;
	public virtual void  Start ()
	{
	}
	
	// Update is called once per frame
	public virtual void  Update ()
    {
        // Applied every frame, so inspector edits take effect at once.
        Cursor.visible = showCursor;
        Screen.lockCursor = lockCursor;
        if (Input.GetKeyDown(toggleKey))
        {
            // Both flags flip together, so their relation set in the inspector is kept.
            showCursor = !showCursor;
            lockCursor = !lockCursor;
        }
	}
	
	public virtual void  Main ()
	{
	}
}

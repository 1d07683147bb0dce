using UnityEngine;
using System;

[Serializable]
public class GunUI : MonoBehaviour
{
    public GUISkin skin;
	public virtual void  Start ()
	{
	
	}
	
	// Update is called once per frame
	public virtual void  Update ()
	{
	
	}
	
	public virtual void  OnGUI ()
	{
		if (skin)
		{
			GUI.skin = skin;

		}
        if (skin) skin.label.fontSize = 25;
        if (skin) skin.label.alignment = TextAnchor.UpperLeft;
        // The armour line is drawn only when this object has a Status component, showing its Hp.
        if ((Status) GetComponent(typeof(Status)))
		{
            GUI.Label(new Rect(100, Screen.height - 100, 300, 30), "ARMOR " + ((Status) GetComponent(typeof(Status))).Hp);
        }

        if (skin) skin.label.fontSize = 13;
        if (skin) skin.label.alignment = TextAnchor.UpperRight;
        // Fixed caption, 300 px in from the right edge and 100 px above the bottom.
        GUI.Label(new Rect(Screen.width - 300, Screen.height - 100, 200, 30), ".50 CAL");
    }
	
	public virtual void  Main ()
	{
	}
}

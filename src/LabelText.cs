/*
 * Shows one message centred across the screen: DrawTextCenterScreen stores the text and an end
 * time, and OnGUI fades it in until then and out afterwards.
 */
using UnityEngine;

[System.Serializable]
public class LabelText : MonoBehaviour {
	
    private string textcenter;
    private float textalpha;
    private float texttime;
    public GUISkin skin;
		
	public LabelText()
    {
        this.textcenter = string.Empty;
    }
		
	public virtual void  Start (){

	}
		
	public virtual void  Update (){

	}
		
	public virtual void  OnGUI (){
        if (skin)
            GUI.skin = skin;

        if (Time.time < texttime)
        {
            // Each OnGUI call closes 1% of the gap to full opacity, e.g. 0, 0.01, 0.0199, so the
            // fade speed depends on how often OnGUI runs.
            textalpha = textalpha + ((1-textalpha)/100);
        }
        else
        {
            textalpha = textalpha + ((0 - textalpha) / 100);
        }
        GUI.color = new Color(1,1,1,textalpha);
				
        if (skin) skin.label.alignment = TextAnchor.MiddleCenter;
        if (skin) skin.label.fontSize=25;
       
        if (!string.IsNullOrEmpty(this.textcenter))
        {
            GUI.Label(new Rect(0, Screen.height / 2 - 50, Screen.width, 50), textcenter);
           
        }
    }
		
	public virtual void  DrawTextCenterScreen ( string text  ,   float time  ){
	    this.textcenter = text;
        this.texttime = (Time.time + time);
	}
		
	public virtual void  Main (){
	}
}

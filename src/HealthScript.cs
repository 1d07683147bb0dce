using UnityEngine;

public class HealthScript : MonoBehaviour {

    private const float width = 28;
    private const float height = 4;

    public Vector2 positionOffset = new Vector2(0, 0);

    public Texture2D bgTexture;
    public Texture2D barTexture;

    private float health;

	// Use this for initialization
	void Start () 
    {
	    
	}

    void OnGUI()
    {
        if(Constants.isGameOver)
        {
            return;
        }

        Vector3 pos = Camera.main.WorldToScreenPoint(transform.position);
        // Screen points count y from the bottom; GUI rects count from the top.
        pos.y = Screen.height - pos.y;

        GUI.DrawTexture(new Rect(pos.x + positionOffset.x, pos.y + positionOffset.y, width, 8), bgTexture, ScaleMode.StretchToFill);
        // Expects health from 0 to 1: 0.5 fills 14 of the 28 px. The 4 px bar sits 2 px down in
        // the 8 px background.
        GUI.DrawTexture(new Rect(pos.x + positionOffset.x, pos.y + positionOffset.y + 2, width * health, height), barTexture, ScaleMode.StretchToFill);


    }

    public void setHealth(float pHealth)
    {
        // Negatives clamp to 0; values above 1 are not clamped.
        health = pHealth > 0 ? pHealth : 0;
    }


}

using UnityEngine;

public class FadeInSprite : MonoBehaviour {

    float alpha = 0;

    tk2dSprite sprite;
	// Use this for initialization
	void Start () {
        sprite = GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update () {
        // Alpha rises with elapsed time and reaches full opacity after about one second; after
        // that updates stop.
        if (alpha > 1) {
            return;
        }

        alpha += Time.deltaTime;
        Color color = sprite.color;
        color.a = alpha;
        sprite.color = color;
	}
}

/*
 * Pulses the alpha of this object's tk2dSprite from 0 to 1 and back every two seconds, keeping its
 * red, green and blue.
 */
using UnityEngine;

public class GlowScript : MonoBehaviour {

    tk2dSprite _Sprite;

	// Use this for initialization
	void Start () {
        _Sprite = GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update () {
        // Skipped when Start found no tk2dSprite. PingPong of Time.time over 1 gives alpha 0.3 at
        // 0.3 seconds and 0.6 at 1.4 seconds.
        if(_Sprite){
        _Sprite.color = new Color(_Sprite.color.r
                                                                ,_Sprite.color.g
                                                                ,_Sprite.color.b
                                                                ,Mathf.PingPong(Time.time,1.0f));
        }
	}
}

using UnityEngine;


public class HeliShake : MonoBehaviour
{
    public float shakevalue;
    // Use this for initialization
    void Start ()
    {
        
       
       
        // Endless ping-pong from the start position. The Y period is a random 1.00 to 1.99 s,
        // while X and Z use 2 s with larger offsets, so the axes drift out of step.
        LeanTween.moveLocalY(gameObject, gameObject.transform.localPosition.y - shakevalue,Random.Range(100,200)/100f).setLoopPingPong().setEase(LeanTweenType.easeInOutSine);
        LeanTween.moveLocalX(gameObject, gameObject.transform.localPosition.x - 1.5f*shakevalue, 2f).setLoopPingPong().setEase(LeanTweenType.easeInOutSine);
        LeanTween.moveLocalZ(gameObject, gameObject.transform.localPosition.z - 1.2f*shakevalue, 2f).setLoopPingPong().setEase(LeanTweenType.easeInOutSine);

    }
	
	// Update is called once per frame
	void Update ()
    {
		// Once a kill shot or game over is flagged, all tweens on this object are cancelled; this
		// repeats every frame after that.
		if(Constants.KillShotActive || LMC.gameplayOver)
        {
            LeanTween.cancel(gameObject);
        }
	}
}

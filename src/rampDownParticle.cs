/*
 * Counts delayTime down until delayTime plus delayPlusTime reaches zero, then counts rampDownTime
 * down to a floor of 0.
 */
using UnityEngine;


#pragma warning disable 219
[System.Serializable]
public class rampDownParticle : MonoBehaviour
{
	public float delayTime;
	public float delayPlusTime;
	public float rampDownTime=1f;
	public float origMinEmission;
	public float origMaxEmission;
	
	public virtual void Start ()
	{
			
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		if (delayTime + delayPlusTime > 0) {
			delayTime -= Time.deltaTime;
		}
		// With delayTime 2 and delayPlusTime 0.5, the ramp starts once delayTime falls to -0.5.
		if (delayTime + delayPlusTime <= 0) {
			rampDownTime -= Time.deltaTime;
			
			if (rampDownTime < 0) {
				rampDownTime = 0;
			}
			
    
		}
	}
	
	public virtual void Main ()
	{
	}
}
#pragma warning restore 219

/*
 * playSplat schedules recycleSplat, which calls Recycle on this object after recycleTime seconds.
 */
using UnityEngine;

public class BloodSplatScript : MonoBehaviour {

	public float recycleTime;

	public void playSplat()
	{
		Invoke ("recycleSplat", recycleTime);
	}

	void recycleSplat()
	{
		this.Recycle ();
	}
}

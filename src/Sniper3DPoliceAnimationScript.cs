/*
 * Once the level begins and startDelayAfterBegin seconds have passed, plays StartState once on the
 * ModelAnimatorScript of the same object.
 */
using System.Collections;
using UnityEngine;

public class Sniper3DPoliceAnimationScript : MonoBehaviour
{

    public ANIMSTATES.Infantry StartState = ANIMSTATES.Infantry.FIRE;
    public float startDelayAfterBegin;

    ModelAnimatorScript _ModelAnimator;

    IEnumerator Start()
    {
        _ModelAnimator = GetComponent<ModelAnimatorScript>();

		while(!Constants.BeginPressed)
			yield return null;

		yield return new WaitForSeconds(startDelayAfterBegin);

		_ModelAnimator.playAnim(StartState);


    }
}

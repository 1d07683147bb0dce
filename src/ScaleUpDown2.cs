/*
 * Same as ScaleUpDown but uses AnimateTweenUsingPositionArray2: it plays the in-animation, then
 * starts a looping ping-pong scale to scaleUpValue.
 */
using UnityEngine;

public class ScaleUpDown2 : MonoBehaviour {

	public float scaleUpValue=1.3f;
	private  AnimateTweenUsingPositionArray2 _tweener;

	void Start () {
		_tweener=GetComponent<AnimateTweenUsingPositionArray2>();
		
		if(_tweener){
			
			_tweener.InAnimation();
			// Invoke finds StartScale by its name string, so renaming the method makes this call
			// fail silently at runtime.
			Invoke("StartScale",1.5f);
		}
		else
			LeanTween.scale(this.gameObject,new Vector3(scaleUpValue,scaleUpValue,scaleUpValue),1.0f).setLoopPingPong();
	}
	
	// Update is called once per frame
	void Update () {
		}
	
	void StartScale()
	{
		LeanTween.scale(this.gameObject,new Vector3(scaleUpValue,scaleUpValue,scaleUpValue),1.0f).setLoopPingPong();
	}
}

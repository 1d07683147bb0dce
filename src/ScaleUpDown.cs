/*
 * If an AnimateTweenUsingPositionArray is attached, plays its in-animation and starts a looping
 * ping-pong scale to scaleUpValue 1.5 seconds later; otherwise starts that loop at once.
 */
using UnityEngine;

public class ScaleUpDown : MonoBehaviour {

	public float scaleUpValue=1.3f;
	private  AnimateTweenUsingPositionArray _tweener;

	void Start () {
		_tweener=GetComponent<AnimateTweenUsingPositionArray>();
		if(_tweener){
			_tweener.InAnimation();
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

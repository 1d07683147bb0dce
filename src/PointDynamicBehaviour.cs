/*
 * Cycles the sibling Point's PlayAnimation through staticAnimations every timeToChangeAnimation
 * seconds, with the first change one interval after Start.
 */
using UnityEngine;

public class PointDynamicBehaviour : MonoBehaviour {

	Point _point;
	public float timeToChangeAnimation = 1;
	int _animCounter=0;
	int _noOfAnimations = 0;
	public Point.Anim[] staticAnimations;
	void Start () {
		_noOfAnimations = staticAnimations.Length;
		_point = GetComponent<Point> ();
		InvokeRepeating ("changeAnimState",timeToChangeAnimation,timeToChangeAnimation);
	}
	
	void Update () {
		
	}
	private void changeAnimState()
	{
		// The pre-increment skips index 0 on the first tick: with 3 entries the order is 1, 2, 0,
		// 1.
		_point.PlayAnimation = staticAnimations[++_animCounter%_noOfAnimations];
	}
}

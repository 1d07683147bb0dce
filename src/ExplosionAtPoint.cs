/*
 * On each left-click, casts a ray from this object's Camera through the mouse position. If it hits
 * a collider, it spawns explosionPrefab at the hit point with no rotation.
 */
using UnityEngine;
using System;

[Serializable]
public class ExplosionAtPoint:MonoBehaviour
{
	public Transform explosionPrefab;
	public float rate;
	public float nextCopy;

	public virtual void Update(){
		if(Input.GetKeyDown("mouse 0")){
			nextCopy = Time.time + rate;
			var ray=GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
			var hit=new RaycastHit();
			if(Physics.Raycast(ray,out hit)){
				var rotation=Quaternion.FromToRotation(Vector3.up,hit.normal);
				Instantiate(explosionPrefab,hit.point,Quaternion.identity);
				}
		}
	}
	public virtual void Main(){}
}

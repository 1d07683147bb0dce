using UnityEngine;

public class Sniper3DCannonEmitPoint : MonoBehaviour 
{
	public Transform BulletShell;
	public float GizmoSize=0.1f;

	// Use this for initialization
	void Start () 
	{
		// The shell is placed on this point at start; SetCannonEmitPoint puts it back when called.
		BulletShell.position=transform.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void SetCannonEmitPoint()
	{
		BulletShell.position=transform.position;
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(transform.position, GizmoSize);
	}
}

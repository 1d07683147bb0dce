using UnityEngine;

public class AimScript : MonoBehaviour {
	public float moveSpeed ;
	private bool isMouseDown;
	
	private Vector3 curPos;
	private Vector3 prevPos;
	Vector3 differenceVect;


    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Input.GetMouseButtonDown (0))
		{
			isMouseDown = true;
			// A new drag starts from where the finger goes down.
			curPos = Input.mousePosition;
		}
		
		if (Input.GetMouseButtonUp (0))
		{
			isMouseDown = false;
		}
		
		if(isMouseDown)
		{
			
			prevPos = curPos;
			curPos = Input.mousePosition;
			
			// The pixel delta is added directly as degrees. A 10 px drag to the right gives x =
			// -10, which lowers the x angle by 10°.
			differenceVect = prevPos - curPos;
			
			Vector3 neweuler = transform.eulerAngles;
			// Roll is always forced to zero.
			transform.eulerAngles = new Vector3(neweuler.x + differenceVect.x,neweuler.y + differenceVect.y,0);
		}
		
		
		
    }
}

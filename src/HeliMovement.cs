using UnityEngine;
using System.Collections;

public class HeliMovement : MonoBehaviour {

    public Transform initialPoint;
    Vector3 StartPoint;
    public Transform EndPoint;
    public float Speed = 50f;
    int index;
    Quaternion targetRotation;
    float Threshold = 5f;
	float rotThreshold = 1f;
    public PrisonerBehaviour[] PrisonerScript;
    public bool shouldComeFlying;
    public bool flyback=true;
	// Use this for initialization
	IEnumerator Start () {

        // Without initialPoint, StartPoint stays at the world origin.
        if (initialPoint)
        {
            StartPoint = initialPoint.position;
        }
        // Polls every 0.1 s until play begins. The flight runs only after the gameplay tutorial is
        // done and only when shouldComeFlying is set.
        while (!Constants.BeginPressed)
        {
            yield return new WaitForSeconds(0.1f);
        }
        if (Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial() && shouldComeFlying)
        {
            
            StartCoroutine("HeliFlight");
        }
		
	}
	
	// Update is called once per frame
	void Update () 
    {
	  
	}


    /// <summary>
    /// Phase one flies level at StartPoint's height until within 5 units of the spot above
    /// EndPoint. Phase two first turns to EndPoint's heading, then descends at half speed.
    /// </summary>
    IEnumerator HeliFlight()
    {
        Vector3 TargetPoint = new Vector3(EndPoint.position.x, StartPoint.y, EndPoint.position.z);
        while (Vector3.Distance(TargetPoint, transform.position) > Threshold)
        {
            transform.Translate(transform.forward * Speed * Time.deltaTime, Space.World);
            yield return null;
        }
        TargetPoint = new Vector3(EndPoint.position.x, EndPoint.position.y, EndPoint.position.z);
		targetRotation = Quaternion.LookRotation (EndPoint.forward);
		while (Vector3.Distance (TargetPoint, transform.position) > Threshold)
        {
			// Only yaw is compared; the descent waits until it is within 1 degree.
			if (Constants.AngleDiff (transform.rotation.eulerAngles.y, targetRotation.eulerAngles.y) > rotThreshold) 
			{
                transform.rotation = Quaternion.Lerp (transform.rotation, targetRotation, Time.deltaTime * 0.5f);
			} 
            else
            {
                transform.Translate(-1f * transform.up * Speed / 2f * Time.deltaTime, Space.World);

            }
            
            yield return null;
        }
        // Each prisoner is told to head for the ride once the craft has landed.
        foreach (PrisonerBehaviour prisoner in PrisonerScript)
        {
            prisoner.GoTowardsRide();
        }
        yield return new WaitForSeconds(5f);


    }

    public void HeliFlyBack()
    {
        StartCoroutine("FlyBack");
    }

    /// <summary>
    /// After 3 s it rises at half speed while turning, then flies at half speed straight to
    /// StartPoint. Each loop ends only within 5 units of its target.
    /// </summary>
    IEnumerator FlyBack()
    {
        yield return new WaitForSeconds(3f);
        Vector3 TargetPoint = new Vector3(EndPoint.position.x, StartPoint.y, EndPoint.position.z);
        targetRotation = Quaternion.LookRotation(StartPoint - TargetPoint);
        Debug.Log("Rising" + Vector3.Distance(TargetPoint, transform.position));
        while (Vector3.Distance(TargetPoint, transform.position) > Threshold)
        {

            transform.rotation = Quaternion.Lerp(transform.rotation,targetRotation, Time.deltaTime*2);
            Debug.Log(Vector3.Distance(TargetPoint,transform.position));
            transform.Translate(transform.up * Speed / 2f * Time.deltaTime, Space.World);
            yield return null;
        }
        TargetPoint = new Vector3(StartPoint.x, StartPoint.y, StartPoint.z);
        while (Vector3.Distance(TargetPoint, transform.position) > Threshold)
        {
            Debug.Log(Vector3.Distance(TargetPoint, transform.position));
            transform.Translate((TargetPoint - transform.position).normalized * Speed / 2f * Time.deltaTime, Space.World);
            yield return null;
        }

    }

    public void moveBoat()
    {
        
        // Started by name, so StopCoroutine with the same name can end it.
        StartCoroutine("moveBoatForward");
    }

    IEnumerator moveBoatForward()
    {
        yield return new WaitForSeconds(3f);

        // Never ends by itself; at Speed 50 it moves 25 units per second until the object is
        // disabled or destroyed.
        while (true)
        {
            transform.Translate(transform.forward * Speed / 2f * Time.deltaTime, Space.World);
            yield return null;
        }

    }
}

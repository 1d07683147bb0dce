/*
 * Turns mouse or touch movement into a yaw and pitch held in x and y, clamps them to set limits,
 * and writes them to the transform's rotation every frame. Update picks GetInput or GetInputTouch
 * by isMobile. Both paths toggle aim, which switches the attached Camera's field of view between
 * 15 and 50 and slows turning to aimSpeed. HitTarget casts a ray through the centre of the view
 * when it is called.
 */
using UnityEngine;

[System.Serializable]
public class SoldierCamera : MonoBehaviour
{
    public int normalFOV = 50;
    public int zoomFOV = 15;
    public float lerpSpeed = 8.0f;
    public bool aim;
    public Vector2 speed = new Vector2(135, 135);
    public Vector2 aimSpeed = new Vector2(70, 70);
    public Vector2 maxSpeed = new Vector2(100, 100);
    public int yMinLimit = -90;
    public int yMaxLimit = 90;
    public int xMinLimit = -45;
    public int xMaxLimit = 45;

    /// <summary>
    /// Yaw in degrees, kept within xMinLimit..xMaxLimit, while y is pitch within
    /// yMinLimit..yMaxLimit; both carry over between frames.
    /// </summary>
    public float x;
    public float y;
    float singleClickdetact;
    bool isMobile = false;
    // Use this for initialization
    public virtual void  Start()
    {

    }

    // Update is called once per frame
    public virtual void  Update()
    {


        if (isMobile == false)
            GetInput();
        else
            GetInputTouch();
       
        // Pitch goes on the X axis and yaw on the Y axis, with no roll.
        transform.rotation = Quaternion.Euler(y, x, 0);
      
    }

    public virtual void  GetInput()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            aim = !aim;
            if (aim == true)
                GetComponent<Camera>().fieldOfView = 15;
            else
                GetComponent<Camera>().fieldOfView = 50;
        }
  
       
        Vector2 input  = aim == false ? speed : aimSpeed;
        // Axis times speed is capped at maxSpeed, then scaled by frame time. A Mouse X of 1 gives
        // 135, capped to 100, so at 0.02 s per frame x grows by 2 degrees; while aiming it grows
        // by 70 × 0.02 = 1.4.
        x += Mathf.Clamp(Input.GetAxis("Mouse X") * input.x, -maxSpeed.x, maxSpeed.x) * Time.deltaTime;
        // Subtracted so that moving up lowers y, which tilts the view upward.
        y -= Mathf.Clamp(Input.GetAxis("Mouse Y") * input.y, -maxSpeed.y, maxSpeed.y) * Time.deltaTime;
        y = ClampAngle(y, yMinLimit, yMaxLimit);
        x = ClampAngle(x, xMinLimit, xMaxLimit);

        
    }
    
    
    public virtual void  GetInputTouch()
    {
        for (var i = 0; i < Input.touchCount; ++i)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                // One field holds the start time for all touches, so with several fingers the
                // latest Began wins.
                singleClickdetact = Time.time;
            }

            if (Input.GetTouch(i).phase == TouchPhase.Ended)
            {
                // A touch that lasts under 0.3 seconds counts as a tap and toggles aim.
                if(Time.time - singleClickdetact < 0.3f)
                {

                    aim = !aim;
                    if (aim == true)
                        GetComponent<Camera>().fieldOfView = 15;
                    else
                        GetComponent<Camera>().fieldOfView = 50;
                }
             
            }
           

            if (Input.GetTouch(i).phase == TouchPhase.Moved)
            {
                
                 
                Vector2 input = aim == false ? speed : aimSpeed;
                x += Mathf.Clamp(Input.GetAxis("Mouse X") * input.x, -maxSpeed.x, maxSpeed.x) * Time.deltaTime;
                y -= Mathf.Clamp(Input.GetAxis("Mouse Y") * input.y, -maxSpeed.y, maxSpeed.y) * Time.deltaTime;

                y = ClampAngle(y, yMinLimit, yMaxLimit);
                x = ClampAngle(x, xMinLimit, xMaxLimit);
                print("x position : " + x + "   y position : " + y);
            }
        }
    }
    public static float ClampAngle(float angle, float min, float max)
    {
        // Wraps once by 360 only when past ±360, then clamps. An x of 370 becomes 10, which lies
        // inside -45..45; a y of 100 is not wrapped and clamps to 90.
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }
    public virtual void HitTarget()
    {
        // Viewport point (0.5, 0.5) is the centre of the screen.
        Ray ray = GetComponent<Camera>().ViewportPointToRay(new Vector3(0.5F, 0.5F, 0));
        Debug.DrawRay(ray.origin, ray.direction * 100, Color.yellow);
        RaycastHit hit = new RaycastHit();
        if (Physics.Raycast(ray, out hit))
        {
            print("I'm looking at " + hit.transform.name);
        }
        else
        {
            print("I'm looking at nothing!");
        }
    }
    public virtual void Main()
    {
    }
}

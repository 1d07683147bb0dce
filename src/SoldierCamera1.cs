/*
 * Drives a camera's look rotation from mouse or touch input, with the same input math as
 * SoldierCamera. Here aiming only flips the aim flag, and Update then eases the Camera's field of
 * view toward zoomFOV or normalFOV each frame. After the rotation is written, Update calls
 * HitTarget, so the centre ray is drawn and its result printed every frame.
 */
using UnityEngine;

[System.Serializable]
public class SoldierCamera1 : MonoBehaviour
{
    public int normalFOV = 50;
    public int zoomFOV = 20;
    public float lerpSpeed = 8.0f;
    public bool aim;
    public Vector2 speed = new Vector2(135, 135);
    public Vector2 aimSpeed = new Vector2(70, 70);
    public Vector2 maxSpeed = new Vector2(100, 100);
    public int yMinLimit = -90;
    public int yMaxLimit = 90;
    public int xMinLimit = -45;
    public int xMaxLimit = 45;
    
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

       
        if (aim == true)
        {
            
            // Lerp by deltaTime × lerpSpeed closes a fraction of the gap each frame. At 0.02 s
            // that fraction is 0.16, so 50 moves to 50 + (20 − 50) × 0.16 = 45.2, nearing 20
            // without a fixed end.
            GetComponent<Camera>().fieldOfView = Mathf.Lerp(GetComponent<Camera>().fieldOfView,zoomFOV,Time.deltaTime*lerpSpeed);
        }
        else
        {
            
            GetComponent<Camera>().fieldOfView = Mathf.Lerp(GetComponent<Camera>().fieldOfView, normalFOV, Time.deltaTime * lerpSpeed);
        }
        if(isMobile == false)
        GetInput();
        else
        GetInputTouch();

        transform.rotation = Quaternion.Euler(y, x, 0);
        HitTarget();
      

      
    }
    
    public virtual void  GetInput()
    {
        // Only the flag changes here; the field of view follows gradually in Update on the
        // following frames.
        if (Input.GetButtonDown("Fire1"))
            aim = !aim;
        Vector2 input  = aim == false ? speed : aimSpeed;
        // maxSpeed caps the per-second rate before deltaTime is applied: a Mouse X of 2 with speed
        // 135 gives 270, which is capped to 100.
        x += Mathf.Clamp(Input.GetAxis("Mouse X") * input.x, -maxSpeed.x, maxSpeed.x) * Time.deltaTime;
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
                singleClickdetact = Time.time;
            }

            if (Input.GetTouch(i).phase == TouchPhase.Ended)
            {
                // Began stores the time, and an Ended touch less than 0.3 s later toggles aim.
                if(Time.time - singleClickdetact < 0.3f)
                {

                    aim = !aim;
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
        // Wraps once by 360, then clamps to the given limits, so -370 becomes -10.
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }
    public virtual void HitTarget()
    {
        Ray ray = GetComponent<Camera>().ViewportPointToRay(new Vector3(0.5F, 0.5F, 0));
        Debug.DrawRay(ray.origin, ray.direction * 100, Color.yellow);
        RaycastHit hit = new RaycastHit();
        // Raycast with no distance argument casts without a length limit; the debug line above is
        // only 100 units long.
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

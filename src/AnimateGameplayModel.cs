/*
 * Drives the Animator's "State" integer through a short startup sequence and, on request, fades
 * the camera and then hides this model and its camera. Start picks idle (0) or walk (1), and after
 * startAnimTime seconds AimAnimation switches to aim (2) or back to idle (0).
 */
using UnityEngine;

public class AnimateGameplayModel : MonoBehaviour
{
    public enum StartupEnumType{IDLE,WALK}
    public StartupEnumType startingAnim;
    public float startAnimTime = 4f;
    public Camera cam;
    public float disableTime = 4f;
    public bool Aim = true;

    void Start()
    {

        if (startingAnim == StartupEnumType.IDLE)
        {

            this.GetComponent<Animator>().SetInteger("State", 0);
        }
        else if (startingAnim == StartupEnumType.WALK)
        {
            this.GetComponent<Animator>().SetInteger("State", 1);
        }


        // AimAnimation runs once, startAnimTime seconds after Start; with the default of 4 the
        // model idles or walks for four seconds first.
        Invoke("AimAnimation", startAnimTime);


    }


    // Update is called once per frame
    void Update()
    {

    }

    public void AimAnimation()
    {
        if (Aim)
        {

            this.GetComponent<Animator>().SetInteger("State", 2);

        }
        else
        {
            this.GetComponent<Animator>().SetInteger("State", 0);
        }

    }


    public void FadeInOut()
    {
        cam.GetComponent<CameraFade>().Fade();
        // Both this object and the camera are deactivated disableTime seconds later, so the fade
        // runs for that long before they vanish.
        Invoke("DisableSelf", disableTime);
    }

    public void DisableSelf()
    {

        this.gameObject.SetActive(false);
        cam.gameObject.SetActive(false);

    }
}

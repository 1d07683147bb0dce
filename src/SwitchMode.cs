/*
 * Switches the drone from hover mode to shoot mode. Start sets colliders and cameras from
 * droneMovement.HoverMode, and in shoot mode enables each PrisonerBehaviour under the
 * Sniper3DEnemyHandler. A player entering this trigger while mode is SHOOT, or a call to
 * enableShootModePublic, runs EnableShootMode. That coroutine starts LerpCamera, which fades the
 * hover camera out, optionally moves the drone and shoot camera to the target transforms, hands
 * view to the shoot camera and fades back in. Meanwhile EnableShootMode swaps the item sets and
 * colliders, freezes the drone's rigidbody and turns off its movement script.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SwitchMode : MonoBehaviour
{
    public enum ModeTypes { HOVER = 1, SHOOT };

    public ModeTypes mode;

    float CamRotThreshold = .1f;
    float CamPosThreshold = .01f;

    public bool setPosition = true;

    public DroneMovementScript droneMovement;
    public GameObject[] ShootModeItems;
    public GameObject[] HoverModeItems;

    public Collider ShootModeCollider;
    public Collider HoverModeCollider;

    public GameObject HoverModeCamera;
    public GameObject ShootModeCamera;


    public GameObject targetPosition;
    public GameObject targetCameraPos;

    MouseLook _mouselook;
    void Start()
    {
        droneMovement = FindObjectOfType<DroneMovementScript>();
        _mouselook = FindObjectOfType<MouseLook>();

        // The starting state follows droneMovement.HoverMode, not the mode field, which only gates
        // the trigger.
        if (droneMovement.HoverMode)
        {
            HoverModeCollider.enabled = true;
            ShootModeCollider.enabled = false;

            HoverModeCamera.GetComponent<Camera>().enabled = true;
            ShootModeCamera.GetComponent<Camera>().enabled = false;
        }
        else
        {
            HoverModeCollider.enabled = false;
            ShootModeCollider.enabled = true;

            HoverModeCamera.GetComponent<Camera>().enabled = false;
            ShootModeCamera.GetComponent<Camera>().enabled = true;

            enableEnemyBehavior();

        }
    }


    /// <summary>
    /// Requires a Sniper3DEnemyHandler in the scene, and a PrisonerBehaviour on each EnemyScript
    /// object under it.
    /// </summary>
    void enableEnemyBehavior()
    {
        Sniper3DEnemyHandler _sn3DEnemyHandler = FindObjectOfType<Sniper3DEnemyHandler>();
        EnemyScript[] enemies = _sn3DEnemyHandler.GetComponentsInChildren<EnemyScript>();

        foreach(EnemyScript enemy in enemies)
        {
            enemy.GetComponent<PrisonerBehaviour>().enabled = true;
        }
        
    }

    // Update is called once per frame
    void Update () {}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Equals("Player") && mode==ModeTypes.SHOOT)
        {
            StartCoroutine(EnableShootMode());
        }
    }

    public void enableShootModePublic()
    {
        StartCoroutine(EnableShootMode());
    }

    IEnumerator EnableShootMode()
    {
        StartCoroutine(LerpCamera());

        // This 0.7 second wait overlaps LerpCamera's 1 second fade, so items and colliders switch
        // while the screen is dark, before the drone is moved at the 1 second mark.
        yield return new WaitForSeconds(0.7f);

        if (droneMovement)
        {
            droneMovement.HoverMode = false;
        }



        foreach (GameObject g in ShootModeItems)
        {
            g.SetActive(true);
        }
        ShootModeCollider.enabled = true;

        foreach (GameObject g in HoverModeItems)
        {
            g.SetActive(false);
        }

        HoverModeCollider.enabled = false;

        // Kinematic with no gravity stops the drone from falling or being pushed once its movement
        // script is off, and lets setTargetPosition place it directly.
        droneMovement.GetComponent<Rigidbody>().isKinematic = true;
        droneMovement.GetComponent<Rigidbody>().useGravity = false;
        droneMovement.enabled = false;

        enableEnemyBehavior();
    }


    void EnableHoverModer()
    {

    }

    IEnumerator LerpCamera()
    {
        Sniper3DGameplayTutorialManager tutorialmanager = FindObjectOfType<Sniper3DGameplayTutorialManager>();

        if (tutorialmanager)
        {
            tutorialmanager.OverrideAllJoysticks();
        }

        FindObjectOfType<MouseLook>().MovementTutorialOverride = true;

        // Turns off the first collider on this object or its children; if that is this trigger, a
        // second entry cannot restart the switch.
        GetComponentInChildren<Collider>().enabled = false;
        CameraFade _camfade = HoverModeCamera.GetComponent<CameraFade>();
        if (_camfade)
        {
            _camfade.FadeOut(1f);
        }

        yield return new WaitForSeconds(1f);
        if (setPosition)
        {
            setTargetPosition();
        }
        // The hover camera is moved under the shoot camera's parent before enableShootCamera
        // deactivates its whole object.
        HoverModeCamera.transform.parent = ShootModeCamera.transform.parent;

        enableShootCamera();
        yield return new WaitForSeconds(0.3f);

        if (_camfade)
        {
            _camfade.FadeIn(1f);
        }
        FindObjectOfType<MouseLook>().MovementTutorialOverride = false;
    }


    /// <summary>
    /// Moves the hover camera a deltaTime * 10 fraction of the remaining gap every 0.01 seconds
    /// until it is within 0.01 units, then enables only the shoot camera.
    /// </summary>
    IEnumerator LerpCameraPosition()
    {
        while (Vector3.Distance(HoverModeCamera.transform.position, ShootModeCamera.transform.position) > CamPosThreshold)
        {
            HoverModeCamera.transform.position = Vector3.Lerp(HoverModeCamera.transform.position, ShootModeCamera.transform.position, Time.deltaTime*10f);
            yield return new WaitForSeconds(.01f);
        }
        HoverModeCamera.GetComponent<Camera>().enabled = false;
        ShootModeCamera.GetComponent<Camera>().enabled = true;

        yield break;
    }

    IEnumerator LerpCameraRotation()
    {
        while (Vector3.Distance(HoverModeCamera.transform.rotation.eulerAngles, ShootModeCamera.transform.rotation.eulerAngles) > CamRotThreshold)
        {
            HoverModeCamera.transform.rotation = Quaternion.Lerp(HoverModeCamera.transform.rotation, ShootModeCamera.transform.rotation, Time.deltaTime*10f);
            yield return new WaitForSeconds(.01f);
        }
    }

    void enableShootCamera()
    {
        HoverModeCamera.SetActive(false);
        ShootModeCamera.GetComponent<Camera>().enabled = true;
    }

    /// <summary>
    /// The drone is placed in world space, while the shoot camera copies targetCameraPos's local
    /// values relative to its own parent.
    /// </summary>
    void setTargetPosition()
    {
        droneMovement.transform.position = targetPosition.transform.position;
        droneMovement.transform.rotation = targetPosition.transform.rotation;


        ShootModeCamera.transform.localPosition = targetCameraPos.transform.localPosition;
        ShootModeCamera.transform.localRotation = targetCameraPos.transform.localRotation;
    }
}

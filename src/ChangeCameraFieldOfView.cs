/*
 * Once Constants.BeginPressed is set, waits startingDelay seconds, then widens the camera's field
 * of view toward ActualFieldOfView while keeping MouseLook's default in step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChangeCameraFieldOfView : MonoBehaviour {

    private Camera _camera;
    private MouseLook _mouseLook;
    public float ActualFieldOfView = 70.0f;
    public float D_Time = 0.1f;
    public float startingDelay = 1.0f;


    // Use this for initialization
    void Start() {
        _camera = GetComponent<Camera>();
        _mouseLook = GetComponent<MouseLook>();
        StartCoroutine(ChangeFieldOfView(startingDelay));

    }

    // Update is called once per frame
    void Update() {
    }

    IEnumerator ChangeFieldOfView(float startingDelay) {
        while (!Constants.BeginPressed) {
            yield return new WaitForSeconds(1);
        }

        yield return new WaitForSeconds(startingDelay);
        // The step is D_Time per frame, not per second: going from 60 to 70 at 0.1 takes 100
        // frames, and the last step can overshoot by up to D_Time.
        while (_camera.fieldOfView < ActualFieldOfView) {
            _camera.fieldOfView += D_Time;
            _mouseLook.defaultFOV = _camera.fieldOfView;
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(0.1f);
    }
}

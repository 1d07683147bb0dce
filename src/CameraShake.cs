using UnityEngine;

public class CameraShake : MonoBehaviour {
	
	// Transform of the camera to shake. Grabs the gameObject's transform
	// if null.
	public Transform camTransform;
	
	// How long the object should shake for.
	public float shake = 0f;
	
	// Amplitude of the shake. A larger value shakes the camera harder.
	public float shakeAmount = 0.7f;
	/// <summary>
	/// Shake time removed per second: 1 counts down in real seconds, 2 ends twice as fast.
	/// </summary>
	public float decreaseFactor = 1.0f;
	
	Vector3 originalPos;
	
	void Awake() {
		if (camTransform == null) {
			camTransform = GetComponent(typeof(Transform)) as Transform;
		}
	}
	
	void OnEnable() {
		// The rest position is captured on enable; while not shaking, each fixed step snaps back
		// here, overriding other local moves.
		originalPos = camTransform.localPosition;
	}

	void FixedUpdate() {
        if (shake > 0)
        {
            // Scaling by timeScale keeps the camera still when the game is paused at 0.
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount * Time.timeScale;
            shake -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shake = 0f;
            camTransform.localPosition = originalPos;
        }
    }
}

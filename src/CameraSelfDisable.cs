/*
 * Keeps its camera off until Constants.BeginPressed is set, then enables it, waits three seconds,
 * glides it over two seconds to the main camera's position and deactivates the object.
 */
using UnityEngine;
using System.Collections;

public class CameraSelfDisable : MonoBehaviour
{
    GameObject mainCam;
    IEnumerator Start()
    {
        while(!Constants.BeginPressed)
        {
            yield return new WaitForSeconds(0.1f);
        }
        GetComponent<Camera>().enabled = true;
        mainCam = GameObject.FindGameObjectWithTag("MainCamera");
        StartCoroutine("AnimateCamera");
    }

    IEnumerator AnimateCamera()
    {
        yield return new WaitForSeconds(3f);
        gameObject.transform.parent = mainCam.transform.parent;
        LeanTween.move(gameObject, mainCam.transform.position, 2f). setEase(LeanTweenType.linear);

        // Quaternion.Lerp clamps t to 1, so the rotation snaps to the main camera's at once.
        transform.rotation = Quaternion.Lerp(transform.rotation, mainCam.transform.rotation, 2);

        yield return new WaitForSeconds(2.5f);
        gameObject.SetActive(false);
    }

	void Update () {
		
	}
}

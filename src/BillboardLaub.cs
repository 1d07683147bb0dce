using UnityEngine;

public class BillboardLaub : MonoBehaviour
{
    Transform mainCamTransform;

    Transform cachedTransform;

    // Use this for initialization
    void Start()
    {
        mainCamTransform = Camera.main.transform;
        cachedTransform = transform;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 lookVec = mainCamTransform.position - cachedTransform.position;
        // Keeping only the height gap puts the look target level with this object, so it turns
        // about the vertical axis and never tilts.
        lookVec.x = lookVec.z = 0.0f;
        cachedTransform.LookAt(mainCamTransform.position - lookVec);
    }
}

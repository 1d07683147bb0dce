using UnityEngine;

public class CarDoorOpen : MonoBehaviour
{
    public GameObject car_door;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OpenDoor()
    {
        // Keeps the x and z angles and swings y to -58.31 over 2 seconds.
        LeanTween.rotateLocal(car_door, new Vector3(car_door.transform.eulerAngles.x, -58.31f, car_door.transform.eulerAngles.z), 2f);
    }
}

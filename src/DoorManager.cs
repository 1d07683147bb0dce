/*
 * Opens door1 and door2, whichever are set, whenever any collider enters this object's trigger,
 * with no check of what entered.
 */
using UnityEngine;

public class DoorManager : MonoBehaviour
{
    public Door door1;

    public Door door2;

    private void OnTriggerEnter()
    {
        if (door1 != null)
        {
            door1.OpenDoor();
        }

        if (door2 != null)
        {
            door2.OpenDoor();
        }
    }

    public DoorManager() { }
}

/*
 * Hands this object's AudioSource to Methods.playMusic once at Start; Update does nothing.
 */
using UnityEngine;

public class Sniper3DGameplayMusic : MonoBehaviour
{


    private void Start()
    {
        Methods.playMusic(GetComponent<AudioSource>());
    }
    private void Update()
    {
    }
}

/*
 * Once enabled, polls the particle system every half second and, when no particles remain alive,
 * either deactivates or destroys its game object.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    void OnEnable()
    {
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive()
    {
        do
        {
            // The wait comes before the check, so the object lives at least 0.5 s, and
            // IsAlive(true) also counts child systems.
            yield return new WaitForSeconds(0.5f);
        }
        while (GetComponent<ParticleSystem>().IsAlive(true));

        if (OnlyDeactivate)
        {
            gameObject.SetActive(false);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}

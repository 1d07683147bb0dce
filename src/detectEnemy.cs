/*
 * After play begins, the first Update starts a coroutine, guarded by isActivated so it starts
 * once; the coroutine waits TimeDectectionStarts seconds in an endless loop. Start finds the
 * HudScript on the object tagged Hud.
 */
using System.Collections;
using UnityEngine;

public class detectEnemy : MonoBehaviour
{
    private RaycastHit hit;

    public float TimeDectectionStarts = 1f;

    public Transform bulletCastPoint;

    private HudScript hud;

    private bool isActivated;

    public void ActivateAfter(float time)
    {
        StartCoroutine(ActivateRoutine(time));
    }

    private IEnumerator ActivateRoutine(float time)
    {
        while (true)
        {
            yield return new WaitForSeconds(TimeDectectionStarts);
        }
    }

    private void Start()
    {
        // Throws if no object is tagged Hud or it lacks a HudScript.
        hud = GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>();
    }

    private void Update()
    {
        if (Constants.BeginPressed && !isActivated)
        {
            ActivateAfter(0.1f);
            isActivated = true;
        }
    }
}

/*
 * Pulses Animator parameters from two inspector flags: while the click gate is open, Update sets
 * Shoot and/or Reload, closes the gate and starts a coroutine that clears Shoot after 0.1 s and
 * reopens the gate a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TempAnimationManager : MonoBehaviour
{
    public bool shoot;
    public bool reload;

    private bool canClick = true;
    private Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        // Update relies on an Animator on this same GameObject.
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (canClick)
        {
            // The gate closes before the coroutine starts, so only one runs at a time; with shoot
            // left true, Shoot turns on roughly every 1.1 s plus a frame.
            canClick = false;
            if (shoot)
            {
                anim.SetBool("Shoot", true);
            }
            if (reload)
            {
                anim.SetBool("Reload", true);
            }
            StartCoroutine(setCanClick());
        }
    }

    private IEnumerator setCanClick()
    {
        yield return new WaitForSeconds(0.1f);
        anim.SetBool("Shoot", false);
        yield return new WaitForSeconds(1f);
        canClick = true;
    }
}

/*
 * Flickers FlickerObject forever from Start: one 0.05-second flash, a burst of extra flashes, then
 * a pause before repeating.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlickerSprite : MonoBehaviour
{

    public GameObject FlickerObject;
    int extraFlashes;

    void Start()
    {
        StartCoroutine(flicker());
    }
    void Update()
    {
    }

    IEnumerator flicker()
    {
        while (true)
        {
            FlickerObject.SetActive(true);
            yield return new WaitForSeconds(.05f);
            FlickerObject.SetActive(false);
            // The int overload of Random.Range excludes its maximum, giving 1 to 3 extra flashes.
            extraFlashes = Random.Range(1, 4);
            for (int i = 0; i < extraFlashes; i++)
            {
                FlickerObject.SetActive(true);
                yield return new WaitForSeconds(.05f);
                FlickerObject.SetActive(false);
                yield return new WaitForSeconds(.05f);
            }
            // This call also uses the int overload, so the pause is 2, 3 or 4 whole seconds.
            yield return new WaitForSeconds(Random.Range(2, 5));
        }
    }
}

/*
 * Waits until the level begins, then starts static behaviour once on each enemy in StaticEnemies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sniper3DStaticEnemyHandler : MonoBehaviour {

    public EnemyScript[] StaticEnemies;

	IEnumerator Start ()
    {
        while (!Constants.BeginPressed)
            yield return null;

        foreach (EnemyScript e in StaticEnemies)
        {
            e.StartStaticBehaviour();
        }
	}

	// Update is called once per frame
	void Update ()
    {
	}
}

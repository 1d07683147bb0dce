/*
 * Homing rocket: fire stores the damage, pitches the rocket to the start angle and takes the first
 * object tagged "enemy" as its target. A coroutine then steers toward that target every frame and
 * flies forward until no enemy remains.
 */
using System.Collections;
using UnityEngine;

public class PlayerRocketScript : MonoBehaviour
{

    public float movementSpeed;
    public float rotationSpeed;

    float fireTime = 3;

    int damage;
    GameObject target;

    float timer;

    public void fire (int pDamage, float startAngle) {
        damage = pDamage;
        transform.eulerAngles = new Vector3 (startAngle, 0, 0);
        target = getEnemy ();
        StartCoroutine (fireCoroutine ());
        
    }

    public GameObject getEnemy () {
        return GameObject.FindGameObjectWithTag ("enemy");
    }

    public int getDamage () {
        return damage;
    }

    IEnumerator fireCoroutine () {
        while (true) {
            yield return new WaitForEndOfFrame ();
            // If the target is gone or deactivated, the rocket switches to another active "enemy". When
            // none is left, the rocket is recycled.
            if (target == null || !target.activeSelf) {
                target = getEnemy ();
                if (target == null) {
                    this.Recycle ();
                    yield break;
                }
            }

            // Slerp by rotationSpeed * deltaTime turns only part of the way each frame, for
            // example 5 * 0.02 = 0.1 of the remaining angle, so the rocket curves instead of
            // snapping onto the target.
            transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (target.transform.position - transform.position), rotationSpeed * Time.deltaTime);

            transform.position += transform.forward * movementSpeed * Time.deltaTime;

            yield return Methods._sync (this);
        }
    }
}

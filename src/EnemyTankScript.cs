/*
 * Runs a tank enemy. Spawning forwards to the shared onSpawn, with an exit point for PointAtoB
 * only. Each shot plays barrel and hull recoil. From the first fire on, the turret turns toward
 * the target every frame, and death adds a tank kill and bonus.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyTankScript : EnemyScript {

    #region Properties

    const float animZ = 1f;
    const float speed = 200f;

    public GameObject tankBarrel;
    public GameObject tankTop;

    private Vector3 barrelBaseScale;
    private Vector3 basePosition;

    public AudioSource fireSound;
    #endregion

    #region Spawn

    public void onTankSpawnSAD(EnemyDO pData)
    {
        onSpawn(pData, null);
    }

    public void onTankSpawnPAB(EnemyDO pData, Transform et)
    {
        onSpawn(pData, et);
    }
    #endregion

    #region Fire

    public override void OnGunFired()
    {
        base.OnGunFired();
        Methods.playSound(fireSound);
        barrelBaseScale = tankBarrel.transform.localScale;
        basePosition = transform.position;
        // The barrel doubles in x and halves in y, with z forced to animZ: (1,1,1) becomes
        // (2,0.5,1). The hull jumps half a unit backward. The scale returns over 0.3 seconds and
        // the position over animZ seconds.
        tankBarrel.transform.localScale = new Vector3(barrelBaseScale.x * 2f, barrelBaseScale.y / 2f, animZ);
        transform.position = basePosition - transform.forward * .5f;
        LeanTween.scale(tankBarrel, barrelBaseScale, .3f);
        LeanTween.move(transform.gameObject, basePosition, animZ);
    }

    public override void OnStartingFire()
    {
        StartCoroutine("moveTankHead");
    }


    IEnumerator moveTankHead()
    {
        Quaternion lookRotation;
        while (true)
        {
            yield return new WaitForEndOfFrame();
            lookRotation = Quaternion.LookRotation(getTarget().transform.position - tankTop.transform.position);
            // Turns at most speed, 200 degrees per second, so a 90-degree turn takes about 0.45
            // seconds. The loop only ends when the coroutine is stopped.
            tankTop.transform.rotation = Quaternion.RotateTowards(tankTop.transform.rotation, lookRotation, speed * Time.deltaTime);
            yield return Methods._sync(this);
        }
    }

    #endregion

    #region Death

    public override void playDeathAnimation()
    {
        base.playDeathAnimation();

        Constants.killBonus += Methods.getRandomNumber(10, 16);
        Constants.kill_count_tank++;
    }

    #endregion
}

/*
 * Tracks the player's damage and death. Enemy rockets that reach the player's trigger go through
 * setDamage, which deducts from HealthManager, while DamageHealth lowers the local
 * playerCurrentHealth. When either path reaches zero it runs gameoverFunctionality, which marks
 * the player dead and raises OnGameOver. Hits taken through DamageHealth also flash the HUD hit
 * sprite with a fading coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerScript : MonoBehaviour {
    /// <summary>
    /// Static, so listeners subscribe without needing a player instance; it is raised from
    /// gameoverFunctionality.
    /// </summary>
    public static event Action OnGameOver;

    public float MaxHealth = 100;

    const float DEATH_TWEEN_TIME = 1;
    const float MAX_HEALTH = 100;

    public MouseLook controlScript;
    /// <summary>
    /// Set by gameoverFunctionality. Both damage entry points return early once it is true, so game
    /// over runs at most once per player.
    /// </summary>
    bool isDead;
    bool isHitSpriteAnimating;

    public float playerCurrentHealth;
    int randomizeFactor;
    Color color;
    /// <summary>
    /// Pause after the fade ends and before the hit sprite is disabled.
    /// </summary>
    private float hitTweenTime = 0.1f;

    void Start () {
        playerCurrentHealth = MaxHealth;
    }

    IEnumerator ShakeCoroutine () {

        yield return new WaitForSeconds (0.1f);



    }


    void updateStartingHealth () {

    }


    public void onMovementComplete () {

    }
    // Update is called once per frame
    void Update () {
    }




    public void CalculateEnemyDirection (Transform target) {

    }

    float AngleDir (Vector3 fwd, Vector3 targetDir, Vector3 up) {
        return 0;
    }

    void gameoverFunctionality () {


        // Hides any hit flash as soon as the player dies.
        SingeltonBase<GameManager>.Instance.hudScript.hitSprite.gameObject.SetActive (false);

        isDead = true;

        LMC.gameplayOver = true;

        if (OnGameOver != null)
        {
            OnGameOver();
        }
    }

    void loadLoadingScene () {
    }
    void OnTriggerEnter (Collider collider) {
        // An enemy rocket that reaches the player does its damage and goes back to its pool.
        RocketScript rocket = collider.GetComponent<RocketScript> ();
        if (rocket) {
            setDamage (rocket.getDamage ());
            rocket.Recycle ();
        }
    }

    public void DamageHealth (float damage) {
        // Once the player is dead, further hits are ignored.
        if (isDead) {
            return;
        }

        // Integer Random.Range excludes its upper bound and gives 0, 1 or 2, so a hit lands one
        // time in three; three calls of 10 damage lower health by 10 on average.
        randomizeFactor = UnityEngine.Random.Range (0, 3);
        if (randomizeFactor == 1) {
            playerCurrentHealth -= damage;
            SingeltonBase<GameManager>.Instance.hudScript.updateHealthBar ();

            animateHitEffect ();

        }
        // This check also runs when the hit missed, so health already at or below zero ends the
        // game on the next call.
        if (playerCurrentHealth <= 0) {
            gameoverFunctionality ();
        }
    }

    public void setDamage (float pDamage) {
        if (isDead) {
            return;
        }

        // This path deducts from HealthManager rather than from playerCurrentHealth and does not
        // flash the hit sprite.
        HealthManager.DeductHealth (pDamage);
        if(HealthManager.HealthValue <= 0) {
            gameoverFunctionality ();
        }



    }

    public bool isPlayerDead () {
        return isDead;
    }

    public void moveplayer (Transform moveTransForm, EnemySpawnManager spawn) {
    }

    public void directStart (Vector3 pos) {
    }


    private void moveToNewPosition () {

    }

    public string GetLast (string source, int tail_length) {
        return source;
    }
    public string GetIst (string source, int head_length) {
        return source;
    }

    public void updatePlayerDetails () {

    }

    public void hideGuns () {
    }

    void dFire () {
    }

    public void showGuns () {
    }

    public void onShowGunComplete () { }

    public void enableShield () {
    }

    IEnumerator spinShield () {
        yield return new WaitForSeconds (0f);
    }

    IEnumerator disableShield () {
        yield return new WaitForSeconds (0f);
    }

    public void setHealth (float pValue) {
    }

    public float getHealth () {
        return playerCurrentHealth;
    }

    void animateHitEffect () {
        if (!isHitSpriteAnimating) {
            onHitStart ();
        } else {
            // A hit during a running flash stops it and hides the sprite instead of restarting it;
            // the next hit flashes again.
            StopCoroutine ("hitEffectRoutine");
            isHitSpriteAnimating = false;
            SingeltonBase<GameManager>.Instance.hudScript.hitSprite.gameObject.SetActive (false);
        }
    }

    void onHitStart () {
        isHitSpriteAnimating = true;
        SingeltonBase<GameManager>.Instance.hudScript.hitSprite.gameObject.SetActive (true);
        // Started by name so that the string form of StopCoroutine in animateHitEffect can stop
        // it, because the string form only stops coroutines that were started by string.
        StartCoroutine ("hitEffectRoutine");
    }

    IEnumerator hitEffectRoutine () {
        yield return new WaitForSeconds (0);
        isHitSpriteAnimating = true;
        color = SingeltonBase<GameManager>.Instance.hudScript.hitSprite.color;
        // Alpha is reset to full at each start, since a stopped flash may have left it partly
        // faded.
        color.a = 1f;
        SingeltonBase<GameManager>.Instance.hudScript.hitSprite.color = color;
        SingeltonBase<GameManager>.Instance.hudScript.hitSprite.gameObject.SetActive (true);
        // Alpha falls by 0.05 per frame, so the fade lasts about 20 frames whatever the frame
        // rate; the sprite is disabled hitTweenTime (0.1 s) later.
        while (SingeltonBase<GameManager>.Instance.hudScript.hitSprite.color.a > 0) {
            color = SingeltonBase<GameManager>.Instance.hudScript.hitSprite.color;
            color.a -= 0.05f;
            SingeltonBase<GameManager>.Instance.hudScript.hitSprite.color = color;
            yield return new WaitForEndOfFrame ();
        }
        yield return new WaitForSeconds (hitTweenTime);
        SingeltonBase<GameManager>.Instance.hudScript.hitSprite.gameObject.SetActive (false);
        isHitSpriteAnimating = false;
    }

    public void seeAtEnemy () {
    }

    void onSeeAtEnemyEnd () {
    }

    public void OnZoom (bool isZoomIn, GameObject onCompleteTarget, string onCompleteAction) {
    }

    IEnumerator DisableMesh (bool isZoomIn) {
        yield return new WaitForSeconds (0);
    }
}

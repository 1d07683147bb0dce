/*
 * Runs a foot-soldier enemy's spawn, firing and death. Firing squashes the gun and tweens it back
 * to the scale OnStartingFire saved, so that call must come first. Death either swaps the animated
 * model for a ragdoll posed to match it, or plays the base death animation. Both death paths
 * schedule bloodSpill, add to the kill bonus and call DeclareDead one second later.
 */
using UnityEngine;

public class EnemySoldierScript : EnemyScript
{
    public GameObject coloredExplosion;
    public GameObject gunObject;
    private Vector3 baseGunScale;
    public AudioSource fireSound;
    public AudioSource stepsSound;
    public GameObject HeadArea;
    public GameObject RagdollModel;
    public GameObject OriginalModel;
    public Transform TransForBlood;
    Vector3 ColoredExplosionHitPos;
    bloodSpillScript spillScript;

    #region Steps
    public void playStepSound()
    {
        Methods.playSound(stepsSound);
    }

    #endregion

    #region Spawn

    /// <summary>
    /// Stops any fire sound still playing and turns HeadArea back on, since playDeathAnimation
    /// turns it off. StandAndDeliver soldiers get no exit point, so null goes to onSpawn.
    /// </summary>
    public void onSoldierSpawnSAD(EnemyDO pData)
    {
        fireSound.Stop();
        HeadArea.SetActive(true);
        onSpawn(pData, null);
    }

    /// <summary>
    /// Same reset as onSoldierSpawnSAD, but passes the exit transform the PointAtoB soldier heads
    /// for.
    /// </summary>
    public void onSoldierSpawnPAB(EnemyDO pData, Transform et)
    {
        fireSound.Stop();
        HeadArea.SetActive(true);
        onSpawn(pData, et);
    }

    #endregion

    #region Fire

    public override void OnStartingFire()
    {
        stepsSound.Stop();
        // Every later OnGunFired reads this. If it was never set, the field keeps its zero default
        // and the tween shrinks the gun to nothing.
        baseGunScale = gunObject.transform.localScale;
        if (animScript != null)
        {
            animScript.playAnim(ANIMSTATES.Infantry.FIRE);
        }
    }

    public override void OnGunFired()
    {
        base.OnGunFired();
        Methods.playSound(fireSound);
        // Recoil squash: a base scale of (1,1,1) becomes (0.7,1.3,1), then tweens back over 0.3
        // seconds.
        gunObject.transform.localScale = new Vector3(baseGunScale.x * .7f, baseGunScale.y * 1.3f, baseGunScale.z);
        LeanTween.scale(gunObject, baseGunScale, .3f);
    }
    #endregion

    public override void setColoredExplosionPosition(Vector3 pos)
    {
        ColoredExplosionHitPos = pos;
    }

    #region Death

    public override void playDeathAnimation()
    {
        fireSound.Stop();
        // With a ragdoll prefab, the base death animation runs only for bikers. Without one, blood
        // waits three seconds and the base animation plays.
        if (RagdollModel != null)
        {
            AnimateRagdoll();
            if (this.isBiker)
            {
                base.playDeathAnimation();
            }
        }
        else
        {
            Transform[] OriginalListOfTransform = OriginalModel.GetComponentsInChildren<Transform>();
            Invoke("bloodSpill", 3f);
            base.playDeathAnimation();
        }

        HeadArea.SetActive(false);

        Constants.killBonus += Methods.getRandomNumber(5, 7);

        if (this.isCivilian == false)
        {
            if (this.GetComponent<PrisonerBehaviour>() || this.isVehical)
            {
                Constants.kill_count_soldier++;
                if (Constants.LevelType != null)
                {
                    // The event name reads LevelType:MissionN:EnemyKilledK, and N is empty in
                    // Survival. For example, Selected_Level 4 with a third counted kill ends in
                    // Mission3:EnemyKilled3.
                    Constants.LogGAEvent(string.Format("{0}:Mission{1}:EnemyKilled{2}",
                                 Constants.LevelType, (Constants.LevelType.Equals(Sniper3DLevelWindow.LevelType.Survival.ToString()) ? string.Empty : (Constants.Selected_Level - 1).ToString()), Constants.kill_count_soldier));
                }
            }
        }


        if (SoundManager.GetInstance() != null)
        {
            SoundManager.GetInstance().Play(SoundManager.Sound.ALIEN_DEATH_1);
        }

        if (animScript != null)
        {
            animScript.getAnimator.applyRootMotion = true;
            animScript.playAnim(ANIMSTATES.Infantry.DEATH);
        }

        Invoke("DeclareDead", 1f);
    }

    /// <summary>
    /// Every ragdoll transform copies the pose of each original transform with the same name, so
    /// with repeated names the last match wins. The original is then hidden and blood follows in
    /// 0.1 seconds. MouseLook raycasts against the ragdoll, and this object is destroyed after 100
    /// seconds.
    /// </summary>
    public void AnimateRagdoll()
    {
        Transform[] OriginalListOfTransform = OriginalModel.GetComponentsInChildren<Transform>();

        GameObject newRagdoll = Instantiate(RagdollModel, OriginalModel.transform.position, Quaternion.identity) as GameObject;
        newRagdoll.transform.parent = OriginalModel.transform.parent;

        Transform[] NewListOfTransform = newRagdoll.GetComponentsInChildren<Transform>();

        // The gun drops off as a falling rigidbody under this object's grandparent, unless
        // Selected_Level minus one is 1, 3 or 9.
        if (Constants.Selected_Level - 1 != 1 && Constants.Selected_Level - 1 != 3 && Constants.Selected_Level - 1 != 9)
        {
            if (gunObject)
            {
                gunObject.transform.parent = this.transform.parent.parent;
                if (gunObject.GetComponent<Rigidbody>())
                {
                    gunObject.GetComponent<Rigidbody>().isKinematic = false;
                    gunObject.GetComponent<Rigidbody>().useGravity = true;
                }
            }
        }

        newRagdoll.transform.position = OriginalModel.transform.position;
        newRagdoll.transform.rotation = OriginalModel.transform.rotation;

        foreach (Transform OriginalPart in OriginalListOfTransform)
            foreach (Transform CopyPart in NewListOfTransform)
            {
                if (OriginalPart.name.Equals(CopyPart.name))
                {
                    CopyPart.position = OriginalPart.position;
                    CopyPart.rotation = OriginalPart.rotation;
                }
            }

        OriginalModel.SetActive(false);

        Methods.playSound(deathSound);
        spillScript = GetComponent<bloodSpillScript>();
        Invoke("bloodSpill", .1f);

        MouseLook.FindObjectOfType<MouseLook>().PerformRaycast(newRagdoll);

        Invoke("TimedDestroy", 100f);
    }


    /// <summary>
    /// Aims blood at the candidate transform nearest MouseLook's TransForBlood, ignoring any that
    /// are 1000 units or farther away. If MouseLook has no point, nothing qualifies and the old
    /// TransForBlood is used.
    /// </summary>
    void bloodSpill()
    {
        float prevDist = 1000;
        Transform At = TransForBlood;
        spillScript = GetComponent<bloodSpillScript>();
        this.TransForBlood = MouseLook.FindObjectOfType<MouseLook>().TransForBlood;

        if (RagdollModel)
        {
            // Candidates are child rigidbodies other than this object's own. spillBlood runs even
            // when none came closer.
            Rigidbody[] allRigidbody = this.GetComponentsInChildren<Rigidbody>();
            foreach (var body in allRigidbody)
            {
                if (body != this.GetComponent<Rigidbody>() && this.TransForBlood != null && Vector3.Distance(body.transform.position, this.TransForBlood.position) < prevDist)
                {
                    At = body.transform;
                    prevDist = Vector3.Distance(body.transform.position, this.TransForBlood.position);
                }
            }
            if (spillScript != null)
            {
                spillScript.spillBlood(At, 2);
            }
        }
        else
        {
            if (spillScript != null)
            {
                // Candidates are the model's transforms other than this object's own.
                var allTrans = OriginalModel.GetComponentsInChildren<Transform>();
                foreach (var tran in allTrans)
                {
                    if (tran != this.transform && this.TransForBlood != null && Vector3.Distance(tran.transform.position, this.TransForBlood.position) < prevDist)
                    {
                        At = tran.transform;
                        prevDist = Vector3.Distance(tran.transform.position, this.TransForBlood.position);
                    }
                }
                spillScript.spillBlood(At, 2);
            }
        }
    }

    void TimedDestroy()
    {
        GameObject.Destroy(this.gameObject);
    }
    #endregion
}

/*
 * Enemy weapon for helicopters and jets that hurts the player either directly or with pooled
 * rockets. hcFire starts a loop, chosen by Gun, that fires every fireRate seconds until the player
 * dies. planeFire uses that same loop for PlaneRotate movement; otherwise it runs a shot-limited
 * machine-gun loop or fires a single rocket. stopFire ends the loops that belong to EnemyType.
 * Every shot flashes the muzzle and plays the fire sound.
 */
using UnityEngine;
using System.Collections;

public class GenericCannonScript : MonoBehaviour {
	public enum GunType { MachineGun, Rocket };
	public enum PlaneType { Helicopter, JetPlane };

    public PlaneType EnemyType;
	public GunType Gun;
	public Transform fireTransform;
	public GameObject Muzzle;
	[Range(1, 20)]
	public int damage;
    [Range(0.1f, 2f)]
    public float fireRate;
    public int planeMgShots;
	public AudioSource fireSound;
	PlayerScript player;
	int gunId= 0;
	/// <summary>
	/// Saved in Awake so each shot can restore full size after the previous tween shrank the muzzle
	/// to zero.
	/// </summary>
	Vector3 MuzzleScale;
	int startShots;

	void Awake(){
		player = Methods.getPlayer ().GetComponent<PlayerScript> ();
		MuzzleScale = Muzzle.transform.localScale;
	}

    public void resetCannon()
    {
        planeMgShots = startShots;
    }

    void OnEnable() {
        // The shot count present when the cannon is enabled is what resetCannon restores. For
        // example, 5 at enable drops to 0 after five shots and resets to 5.
        startShots = planeMgShots;
        // Subscribed in OnEnable and removed in OnDisable, so the static event never keeps a
        // disabled cannon listening.
        GenericMovementScript.OnStartFiring += HandleOnStartFiring;
	}

	void OnDisable() {
        GenericMovementScript.OnStartFiring -= HandleOnStartFiring;
	}

    void HandleOnStartFiring(GenericMovementScript.MovementType movementType) {
        
    }




	void animateMuzzle() {
		Muzzle.SetActive (true);
		Muzzle.transform.localScale = MuzzleScale;
		// Shrinks the muzzle to nothing in 0.1 s, then hides it through onMuzzleComplete.
		LeanTween.scale (Muzzle, Vector3.zero, 0.1f).setOnComplete (onMuzzleComplete);
	}

	void onMuzzleComplete() {
		Muzzle.SetActive (false);
	}

	IEnumerator hcMgRoutine() { 
		while (!player.isPlayerDead()) {
			animateMuzzle ();
			Methods.playSound (fireSound);
			player.setDamage (damage);
			yield return new WaitForSeconds (fireRate);
		}
	}

	IEnumerator hcRocketRoutine() {
		while (!player.isPlayerDead()) {
			animateMuzzle ();
			Methods.playSound (fireSound);
			RocketScript rocket = PoolHandler.Instance.getRocket (transform.position);
			rocket.transform.LookAt (player.transform.position);
			rocket.fire (damage);
			yield return new WaitForSeconds (fireRate);
		}
	}

	void planeRocketRoutine() {
		animateMuzzle ();
		RocketScript rocket = PoolHandler.Instance.getRocket (fireTransform.position);
		rocket.transform.LookAt (player.transform.position);
		rocket.fire (damage);
		Methods.playSound (fireSound);
	}

	IEnumerator planeMgRoutine() { 
		// Each pass uses one shot, so with 3 shots the player is hit three times, fireRate seconds
		// apart.
		while (planeMgShots != 0) {
			planeMgShots--;
            animateMuzzle ();
			Methods.playSound (fireSound);
			player.setDamage (damage);
			yield return new WaitForSeconds (fireRate);
		}
	}

	public void hcFire() {
		switch (Gun) {
		case GunType.MachineGun:
			// Started by name because stopFire stops coroutines by name, which only works for
			// coroutines started by name.
			StartCoroutine ("hcMgRoutine");
			break;
		case GunType.Rocket:
			StartCoroutine ("hcRocketRoutine");
			break;
		}
	}

	public void planeFire(GenericMovementScript.MovementType mType) {
        if(mType == GenericMovementScript.MovementType.PlaneRotate)
        {
            // Rotating planes use the unlimited helicopter loop, which is why stopFire for a
            // JetPlane also stops hcMgRoutine.
            StartCoroutine("hcMgRoutine");
        }
        else
        {
            switch (Gun)
            {
                case GunType.MachineGun:
                    StartCoroutine("planeMgRoutine");
                    break;
                case GunType.Rocket:
                    // A single rocket fired at once, with no coroutine, so stopFire has nothing to
                    // cancel for it.
                    planeRocketRoutine();
                    break;
            }
        }
	}

	public void stopFire() {
		switch(EnemyType) {
		case PlaneType.Helicopter:
			StopCoroutine ("hcMgRoutine");
			StopCoroutine ("hcRocketRoutine");
		break;
		case PlaneType.JetPlane:
		StopCoroutine ("planeMgRoutine");
        StopCoroutine("hcMgRoutine");
		break;
		}
	}
}

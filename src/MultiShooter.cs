using UnityEngine;

/// <summary>
/// Shot effect of a gun with several barrels: every muzzle flash shows and its particles play at
/// once, and the flashes hide again after flashTime seconds.
/// </summary>
public class MultiShooter : MonoBehaviour
{
	public GameObject[] muzzleFlashes;
	public float flashTime = 0.1f;
	public AudioSource shootSound;

	public void ShootEffect()
	{
		foreach (GameObject flash in muzzleFlashes)
		{
			flash.SetActive(true);
			ParticleSystem particles = flash.GetComponent<ParticleSystem>();
			if (particles)
			{
				particles.Play();
			}
		}
		if (shootSound)
		{
			shootSound.Play();
		}
		// A new shot restarts the hide timer, so rapid shots keep the flashes on.
		CancelInvoke("HideFlashes");
		Invoke("HideFlashes", flashTime);
	}

	void HideFlashes()
	{
		foreach (GameObject flash in muzzleFlashes)
		{
			flash.SetActive(false);
		}
	}
}

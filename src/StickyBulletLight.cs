using UnityEngine;

/// <summary>
/// Blinking light of a sticky bullet stuck to an enemy. explode hides it and sets off the blast at
/// its position.
/// </summary>
public class StickyBulletLight : MonoBehaviour
{
	public GameObject explosionPrefab;
	public AudioClip explosionSound;

	public void explode()
	{
		if (explosionPrefab)
		{
			Instantiate(explosionPrefab, transform.position, Quaternion.identity);
		}
		if (explosionSound)
		{
			AudioSource.PlayClipAtPoint(explosionSound, transform.position);
		}
		gameObject.SetActive(false);
	}
}

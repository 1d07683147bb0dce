/*
 * Grows a blood sprite under a body part. The sprite starts at zero scale; after a delay it is
 * detached, placed 0.3 below the target transform, and tweened to a random size. Update forces its
 * colour to opaque black every frame.
 */
using UnityEngine;
using System.Collections;

public class bloodSpillScript : MonoBehaviour {

	public GameObject bloodSpill;
	public bool is_indoor_enemy;

	public Transform TransForBlood;

	bloodSpillScript spillScript;

	void Start () {
		bloodSpill.transform.localScale = Vector3.zero;
	}

	void Update () {

		bloodSpill.GetComponent<SpriteRenderer>().color = new Color(0f,0f,0f,1f);

	}

	public void spillBlood (Transform ObjectTrans, float time = 0f) {
		StartCoroutine (SpillBlood (ObjectTrans, time));
	}

	public IEnumerator SpillBlood (Transform ObjectTrans, float time) {
		yield return new WaitForSeconds(time);
		if (bloodSpill && ObjectTrans) {
			bloodSpill.transform.parent = null;
			bloodSpill.transform.position = new Vector3(ObjectTrans.position.x, ObjectTrans.position.y - 0.3f, ObjectTrans.position.z);

			// Each axis is picked independently in 0.6–0.8, so the splat is usually slightly
			// uneven. The growth takes 2–4 seconds.
			Vector3 targetSize = new Vector3 (Random.Range (0.6f, 0.8f), Random.Range (0.6f, 0.8f), Random.Range (0.6f, 0.8f));
			LeanTween.scale (bloodSpill, targetSize, Random.Range (2f, 4f));
		}
		yield return null;
	}

	/// <summary>
	/// Picks the part of Model closest to Constants.TransForBlood and spills blood there after 2
	/// seconds. If no part qualifies, it uses the previous TransForBlood.
	/// </summary>
	public void CalculateNearestTransAndSpillBlood (GameObject Model) {
		float distance = 1000f;
		Transform nearestTrans = TransForBlood;
		TransForBlood = Constants.TransForBlood;
		Transform[] trans = Model.GetComponentsInChildren<Transform> ();
		foreach (Transform t in trans) {
			// Skips this object itself. Parts 1000 or more units away never match, and nothing
			// matches when Constants.TransForBlood is unset.
			if (t != transform && TransForBlood && Vector3.Distance (t.transform.position, TransForBlood.position) < distance) {
				nearestTrans = t.transform;
				distance = Vector3.Distance (t.transform.position, TransForBlood.position);
			}
		}
		spillBlood (nearestTrans, 2f);
	}
}

/*
 * Moves the boss marker's grandparent-level attachment under the HUD's item container at start.
 * Once Enemy is dead, it shows the Eliminated child and plays one scale pulse.
 */
using UnityEngine;

public class BossTarget : MonoBehaviour {

	public EnemyScript Enemy;
	Transform Eliminated;

	bool hasAnimated;

	// Use this for initialization
	void Start () {
		GetComponent<tk2dSprite>().scale = new Vector3(0.8f, 0.8f, 0.8f);
		transform.parent.parent = GameObject.FindObjectOfType<HudScript> ().hudItems.transform;
		Eliminated = transform.Find("Eliminated");

	}
	
	// Update is called once per frame
	void Update () {
		if (Eliminated && Enemy.IsDead) {
			Eliminated.gameObject.SetActive(true);
			Animate();
		}
	}

	void Animate() {
		// Update keeps calling this every frame after death, so the flag starts the tween only
		// once.
		if (!hasAnimated) {
			hasAnimated = true;
			LeanTween.scale(Eliminated.gameObject, Vector3.one * 2f, 0.5f).setLoopPingPong().setRepeat(2);
		}
	}
}

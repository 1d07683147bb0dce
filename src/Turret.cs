/*
 * Each frame, turns the turret toward the mouse point on a horizontal plane through it, and on
 * left click spawns a pooled bullet at the gun.
 */
using UnityEngine;

public class Turret : MonoBehaviour {

	public Bullet bulletPrefab;
	public Transform gun;

	/// <summary>
	/// Pools are created here, before any Update can call Spawn.
	/// </summary>
	void Start() {
		// create the bullet pool
		bulletPrefab.CreatePool();

		// create the explosion pool
		bulletPrefab.explosionPrefab.CreatePool();
	}

	void Update () {
	
		var plane = new Plane(Vector3.up, transform.position);
		var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		var distance = 0f;

		if (plane.Raycast(ray, out distance)) {
			var target = Quaternion.LookRotation(Vector3.Normalize(ray.GetPoint(distance) - transform.position));
			// Lerp with factor 10 times deltaTime eases the turn toward the target rather than
			// snapping to it.
			transform.rotation = Quaternion.Lerp(transform.rotation, target, 10 * Time.deltaTime);

			if (Input.GetMouseButtonDown(0)) {
				bulletPrefab.Spawn(gun.position, gun.rotation);
			}
		}

		
	}
}

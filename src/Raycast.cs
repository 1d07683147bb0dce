/*
 * Moves a marker object to wherever the mouse ray hits a collider. While the left button is held,
 * it spawns the first createThis prefab and an explosion there, no more than once every 0.1
 * seconds.
 */
using UnityEngine;

[System.Serializable]
public class Raycast : MonoBehaviour 
{
		public GameObject moveThis;
		public RaycastHit hit;
		public GameObject[] createThis;
		public GameObject explosion;
		public float cooldown = 0;
		public float changeCooldown = 0;
		public int selected = 0;
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		if(cooldown > 0)
			cooldown -= Time.deltaTime;
		if(changeCooldown > 0)
			changeCooldown -= Time.deltaTime;
	
		if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
		{
					moveThis.transform.position = hit.point;
					// Holding the button fires about ten times a second, each time cooldown
					// reaches zero or below.
					if(Input.GetMouseButton(0) && cooldown <= 0)
					{
						Instantiate(createThis[0], moveThis.transform.position, moveThis.transform.rotation);
						Instantiate(explosion, moveThis.transform.position, moveThis.transform.rotation);
						cooldown = 0.1f;
					}
		}
		
	}
	
	public virtual void Main () {
	}

}

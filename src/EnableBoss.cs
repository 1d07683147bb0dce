/*
 * Activates Boss SpawnAfterTime seconds after Constants.BeginPressed turns true. While this
 * component is enabled, each HudScript.PlayerFire event sets the boss's BossBehaviour panic flag.
 */
using UnityEngine;
using System.Collections;

public class EnableBoss : MonoBehaviour 
{

	public GameObject Boss;
	public float SpawnAfterTime = 8;

	// Use this for initialization
	IEnumerator Start () 
	{
		// The flag is polled every 0.1 s, so the countdown starts up to 0.1 s late.
		while(!Constants.BeginPressed)
			yield return new WaitForSeconds(0.1f);

		StartCoroutine("SpawnBoss");
	}
	
	// Update is called once per frame.
	void Update () 
	{
	
	}

	IEnumerator SpawnBoss()
	{
		yield return new WaitForSeconds(SpawnAfterTime);
		Boss.SetActive(true);
	}
	void OnEnable()
	{
		HudScript.PlayerFire += EnableGO;
	}
	void OnDisable()
	{
		HudScript.PlayerFire -= EnableGO;
	}
	void EnableGO()
	{
        Boss.GetComponent<BossBehaviour>().panic = true;
	}
}

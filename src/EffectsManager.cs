/*
 * Drives a storm effect around the player. AnimateEffects finds the object tagged Player and
 * attaches a transparent sprite sheet 2 units in front of its camera, plus a light at zero
 * intensity. It then starts an endless lightning loop and shows the rain. Each pass of the loop
 * restarts every lightning object, then flickers the sheet and light for about a second and plays
 * thunder if a player was found. It then waits a random time before the next pass.
 */
using UnityEngine;
using System;
using System.Collections;

public class EffectsManager : MonoBehaviour
{
	private float MaxLight = 4;
	private float MaxAlpha = 50;
	public Transform Rain;
	public Transform[] Lightnings;
	public GameObject SheetReference;
	public GameObject LightReference;
	private GameObject Player;
	private GameObject PlayerCamera;
	private GameObject SheetInstance;
	private GameObject LightInstance;
    public static EffectsManager INSTANCE;

    public static EffectsManager GetInstance()
    {
        if (INSTANCE == null)
        {
            INSTANCE = FindObjectOfType<EffectsManager>();
        }
        return INSTANCE;
    }

    void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		
	}

	public void AnimateEffects()
	{
		Player = GameObject.FindGameObjectWithTag ("Player");
		if(Player != null)
		{
			PlayerCamera = Player.GetComponentInChildren<Camera>().gameObject;
			SheetInstance = (GameObject)GameObject.Instantiate(SheetReference, PlayerCamera.transform.position, PlayerCamera.transform.rotation);
			SheetInstance.transform.parent = PlayerCamera.transform;
			SheetInstance.transform.Translate(Vector3.forward * 2.0f, Space.Self);
			LightInstance = (GameObject)GameObject.Instantiate(LightReference, PlayerCamera.transform.position, PlayerCamera.transform.rotation);
			LightInstance.transform.parent = PlayerCamera.transform;
			SheetInstance.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
			LightInstance.GetComponent<Light>().intensity = 0;
		}

		AnimateLightning();
		AnimateRain();
	}
	void AnimateLightning()
	{
		StartCoroutine("AnimateLightningRoutine");
	}
	IEnumerator AnimateLightningRoutine()
	{
		while(true)
		{
			foreach (Transform child in Lightnings)
			{
				// Deactivating and then reactivating the object makes it go through enabling again
				// on every pass.
				child.gameObject.SetActive(false);
				child.gameObject.SetActive(true);
			}
			if (Player != null)
			{
				StartCoroutine("AnimateLit");
				if (SoundManager.GetInstance())
				{
					SoundManager.GetInstance().Play(SoundManager.Sound.THUNDER);
				}
			}
			// This is the integer overload of Random.Range, whose max is exclusive, so the wait is
			// 12 to 19 whole seconds.
			yield return new WaitForSeconds(UnityEngine.Random.Range(12, 20));
		}
	}

	IEnumerator AnimateLit()
	{
		float time = 0.0f;
		while(time <= 1.0f)
		{
			float deltaTime = UnityEngine.Random.Range(0.01f, 0.04f);
            // MaxAlpha is on a 0–255 scale, so alpha is picked between 25 and 50, then mapped to
            // 0–1 for the sprite colour.
            float alpha = UnityEngine.Random.Range(MaxAlpha / 2.0f , MaxAlpha);
            alpha = alpha / 255.0f;
            if(SheetInstance != null)
				SheetInstance.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, alpha);
			if(LightInstance != null)
				LightInstance.GetComponent<Light>().intensity = alpha * 255.0f / MaxAlpha * MaxLight;
			time += deltaTime;
			yield return new WaitForSeconds(deltaTime);
		}
		// Once about one second of flicker has passed, the sheet and light go back to invisible
		// and dark.
		if(SheetInstance != null)
			SheetInstance.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
		if(LightInstance != null)
			LightInstance.GetComponent<Light>().intensity = 0;
	}

	void AnimateRain()
	{
		if(Player != null)
		{
			Rain.position = new Vector3(Player.transform.position.x, Rain.position.y, Player.transform.position.z);
		}
		Rain.gameObject.SetActive (true);
	}
}

/*
 * Runs a limited slow-motion mode. StartSloMo drops the time scale to 0.1 and blocks reuse,
 * ConsumeSloMo drains the breather bar, and StopSloMo restores normal time and starts RefillSloMo,
 * which allows slow motion again once the bar is full. The gun's animator switches to unscaled
 * time so the gun keeps its normal speed meanwhile.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class SlowMotionManager : MonoBehaviour 
{
	public float SloMoScale = 1.0f;
	private float SloMoTime = 15.0f; //in seconds.
	private float SloMoRefillTime = 10; //refill time 10s
	private bool SloMo = true;
	public Image BreatherBar;
	private Animator _SniperAnimator;

    // Use this for initialization
    void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void StartSloMo()
	{
		// The animator is cached here, so StopSloMo must only run after a StartSloMo call.
		if(_SniperAnimator==null)
			_SniperAnimator = SingeltonBase<GameManager>.Instance.fpsController.GetComponent<GunHanddle>().CurrentGun.GetComponent<Animator > ();
		
		_SniperAnimator.updateMode=AnimatorUpdateMode.UnscaledTime;
		if(SloMo)
		{

                BlockSloMo();
				Time.timeScale = 0.1f;
				// The multiplier 15 offsets the 0.1 time scale: ConsumeSloMo subtracts
				// deltaTime*15, about 1.5 times real time, so the 15-second bar lasts about 10
				// real seconds.
				SloMoScale = SingeltonBase<GameManager>.Instance.InputController.SloMoScale = 15;
				
				if(Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
						StartCoroutine("ConsumeSloMo");
				else
				{
					if(SoundManager.GetInstance())
					{
						SoundManager.GetInstance().SlowMo.pitch=0.3f;
						SoundManager.GetInstance().Play(SoundManager.Sound.SLOWMO);
					}		
					Invoke("PauseSloMoSound",2.0f);
				}
		}  
	}
	
	void PauseSloMoSound()
	{
		if(SoundManager.GetInstance())
		{
			SoundManager.GetInstance().StopSound(SoundManager.Sound.SLOWMO);
		}
	}
	IEnumerator ConsumeSloMo()
	{
		if(SoundManager.GetInstance())
		{
			SoundManager.GetInstance().Play(SoundManager.Sound.SLOWMO);
		}
		float timer=SloMoTime;
		while(timer > 0)
		{
			if(SoundManager.GetInstance())
			{
				// Over a full bar the pitch climbs by 15/40 = 0.375 in total.
				SoundManager.GetInstance().SlowMo.pitch+=(Time.deltaTime*SloMoScale)/40.0f;
			}
			
			timer-=Time.deltaTime*SloMoScale;
			
			BreatherBar.fillAmount = timer/SloMoTime;
			
			yield return new WaitForEndOfFrame();
		}
		
		StopSloMo();
	}
	
	IEnumerator RefillSloMo()
	{
		float timer=0;
		while( timer < SloMoRefillTime )
		{
			// This runs after StopSloMo has set the scale back to 1, so the bar refills in about
			// 10 seconds.
			timer+=Time.deltaTime*SloMoScale;
			
			BreatherBar.fillAmount = timer/SloMoRefillTime;
			
			yield return new WaitForEndOfFrame();
		}
		
		AllowSloMo();
	}
	
	public void StopSloMo()
	{
		_SniperAnimator.updateMode=AnimatorUpdateMode.Normal;
		
		Time.timeScale = 1;
		SloMoScale = SingeltonBase<GameManager>.Instance.InputController.SloMoScale = 1;

		StartCoroutine("RefillSloMo");
	}
	
	public void BlockSloMo()
	{
		SloMo=false;
	}
	
	public void AllowSloMo()
	{
		SloMo=true;
	}
}

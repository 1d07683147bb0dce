/*
 * Plays and stops the game's audio clips by name through a single scene object, reached through
 * INSTANCE or GetInstance. Each Sound value maps to one AudioSource field assigned in the
 * Inspector, except THUNDER, which maps to three. Play checks the music or sound setting first,
 * then starts the matching source, and the Stop methods silence one source, a fixed set of
 * sources, or the alien group. Awake keeps the first copy as INSTANCE and Start makes it outlive
 * scene loads, so its Update also turns Escape into a quit-game ad request in every scene.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    /// <summary>
    /// Set by Awake on the first copy, or filled lazily by GetInstance.
    /// </summary>
    static public SoundManager INSTANCE;

    /// <summary>
    /// A new value does nothing until Play and StopSound get a branch for it and an AudioSource
    /// field to use.
    /// </summary>
    public enum Sound { RAIN, THUNDER, MENU_BG, COMPLETE, ZombieScream, BG_MUSIC2, GUNRELOAD, SILLYLAUGH, COIN, PANIC, ZOOMON, ZOOMIN, ZOOMOFF,
         HITIMPACT, PARTSSCATTER, ButtonPress, FireSound, CROWDCHEER,HOVERSTART, HOVER,HOVERSTOP, CHECKPOINT , ALIEN_FIRELONG, ALIEN_IDLE, ALIEN_TELEPORT, ALIEN_KEEPING_HOSTAGE , PHOTON_SHOTS_WITH_RICOCHETS , UFO_TAKEOFF_FLYING_AWAY , ALIEN_DEATH_1, ALIEN_DEATH_2, COPTER
         , SLOWMO
        }

    /// <summary>
    /// Assigned in the Inspector; each source must be set before its sound is played or stopped,
    /// since the branches call it directly.
    /// </summary>
    public AudioSource Rain, Thunder1, Thunder2, Thunder3, MenusBG, BGMusic2, GunReload, Complete, SillyLaugh, zombieScream, coin,CrowdPanic, ZoomOn, ZoomIn, ZoomOff, HitImpact, PartsScatter, typeSound,
        ButtonPress, FireSound, CrowdCheer, HoverStart,Hover,HoverStop,CheckPoint , Alien_FireLong , alien_idle , Alien_Teleport , alien_while_keeping_hostage , Photon_shots_with_ricochets , ufo_takeoff_flying_away ,
        alien_death_1, alien_death_2,copter, SlowMo;

    #region Singleton
    static public SoundManager GetInstance()
    {
        // Searches the scene only when no copy has registered yet; if none is found,
        // FindObjectOfType's null is returned.
        if (INSTANCE == null)
        {
            INSTANCE = FindObjectOfType<SoundManager>();
        }

        return INSTANCE;
    }
    #endregion

    // A second copy (the menu scene loaded again) goes, so the music and Escape are not doubled.
    void Awake () {
        // Destroy waits until the end of the frame, so the return is what keeps this copy from
        // replacing INSTANCE.
        if (INSTANCE != null && INSTANCE != this) { Destroy(gameObject); return; }
        INSTANCE = this;
    }

    // Use this for initialization
    void Start () {
        // Keeps the object alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }
	
	// Update is called once per frame
	void Update () {
        // GetKeyDown is true only on the frame the key goes down, so one press sends one request.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SDK.ShowAD(ADType.AD_QuitGame);
        }
    }

    /// <summary>
    /// Music, COMPLETE, SILLYLAUGH, COIN, PANIC, the three zoom sounds and GUNRELOAD start only
    /// when silent; every other source restarts from its beginning on each call.
    /// </summary>
    public void Play(Sound sound)
    {
        // Music follows the music setting, every other sound the sound setting.
        if (!(sound == Sound.MENU_BG || sound == Sound.BG_MUSIC2 ? Methods.isMusicEnabled : Methods.isSoundEnabled)) return;
        // RAIN is tested in its own if, not in the chain below, so after it plays the chain is
        // checked as well and matches nothing.
        if (sound == Sound.RAIN)
        {
            Rain.Play();
        }

        if (sound == Sound.THUNDER)
        {
            // Integer Random.Range excludes the top value, giving 1 to 9, and t % 3 splits them
            // evenly: 3, 6 and 9 pick Thunder1; 1, 4 and 7 pick Thunder2; 2, 5 and 8 pick
            // Thunder3.
            int t = Random.Range(1, 10);
            if (t % 3 == 0)
            {
                Thunder1.Play();
            }
            else if (t % 3 == 1)
            {
                Thunder2.Play();
            }
            else if (t % 3 == 2)
            {
                Thunder3.Play();
            }
        }
        else if (sound == Sound.MENU_BG)
        {
            // Starting only when silent lets repeated calls, such as on each scene load, leave the
            // music running instead of restarting it.
            if(!MenusBG.isPlaying)
            MenusBG.Play();
        }
        else if (sound == Sound.BG_MUSIC2)
        {
            if (!BGMusic2.isPlaying)
                BGMusic2.Play();
        }
        else if (sound == Sound.COMPLETE)
        {
            if (!Complete.isPlaying)
                Complete.Play();
        }
        else if (sound == Sound.SILLYLAUGH)
        {
            if (!SillyLaugh.isPlaying)
                SillyLaugh.Play();
        }
        else if (sound == Sound.COIN)
        {
            if (!coin.isPlaying)
                coin.Play();
        }
        else if (sound == Sound.PANIC)
        {
            if (!CrowdPanic.isPlaying)
                CrowdPanic.Play();
        }
        else if (sound == Sound.ZOOMON)
        {
            if (!ZoomOn.isPlaying)
                ZoomOn.Play();
        }
        else if (sound == Sound.ZOOMIN)
        {          
         if (!ZoomIn.isPlaying)
             ZoomIn.Play();
        }
        else if (sound == Sound.ZOOMOFF)
        {
         if(!ZoomOff.isPlaying)
             ZoomOff.Play();
        }
        else if (sound == Sound.HITIMPACT)
        {
            // AudioSource.Play on a playing source starts it again from the beginning.
            HitImpact.Play();
        }
        else if (sound == Sound.GUNRELOAD)
        {
            if (!GunReload.isPlaying)
                GunReload.Play();
        }
        else if (sound == Sound.PARTSSCATTER)
        {
                PartsScatter.Play();
        }
        
        else if (sound == Sound.ButtonPress)
        {
                ButtonPress.Play();
        }
        
        else if (sound == Sound.FireSound)
        {
               FireSound.Play();
        }

        else if (sound == Sound.CROWDCHEER)
        {
               CrowdCheer.Play();
        }

        else if (sound == Sound.HOVERSTART)
        {
               HoverStart.Play(); 
        }

        else if (sound == Sound.HOVER)
        {
               Hover.Play();
        }

        else if (sound == Sound.HOVERSTOP)
        {
               HoverStop.Play();
        }
        else if (sound == Sound.CHECKPOINT)
        {
            CheckPoint.Play();
        }

        else if (sound == Sound.ALIEN_DEATH_1)
        {
            alien_death_1.Play();
        }

        else if (sound == Sound.ALIEN_DEATH_2)
        {
            alien_death_2.Play();
        }

        else if (sound == Sound.ALIEN_FIRELONG)
        {
            Alien_FireLong.Play();
        }

        else if (sound == Sound.ALIEN_IDLE)
        {
            alien_idle.Play();
        }

        else if(sound == Sound.ALIEN_KEEPING_HOSTAGE)
        {
            alien_while_keeping_hostage.Play();
        }

        else if (sound == Sound.ALIEN_TELEPORT)
        {
            Alien_Teleport.Play();
        }

        else if (sound == Sound.UFO_TAKEOFF_FLYING_AWAY)
        {
            ufo_takeoff_flying_away.Play();
        }

        else if (sound == Sound.PHOTON_SHOTS_WITH_RICOCHETS)
        {
            Photon_shots_with_ricochets.Play();
        }

        else if (sound == Sound.COPTER)
        {
            copter.Play();
        }

        else if (sound == Sound.SLOWMO)
        {
            SlowMo.Play();
        }
        else if (sound == Sound.ZombieScream)
        {
            zombieScream.Play();
        }
        
    }

    /// <summary>
    /// Stops the source for one Sound without checking the settings, so it works even when audio is
    /// off. ZombieScream, GUNRELOAD, HITIMPACT, PARTSSCATTER, ButtonPress and FireSound have no
    /// branch and stop nothing here.
    /// </summary>
    public void StopSound(Sound sound)
    {
        if (sound == Sound.RAIN)
        {
            Rain.Stop();
        }
        else if (sound == Sound.THUNDER)
        {
            // Play picked one of the three at random: stop whichever it was.
            Thunder1.Stop();
            Thunder2.Stop();
            Thunder3.Stop();
        }
        else if (sound == Sound.MENU_BG)
        {
            MenusBG.Stop();
        }
        else if (sound == Sound.COMPLETE)
        {
            Complete.Stop();
        }
        else if (sound == Sound.BG_MUSIC2)
        {
            BGMusic2.Stop();
        }
        else if (sound == Sound.SILLYLAUGH)
        {
            SillyLaugh.Stop();
        }
        else if (sound == Sound.COIN)
        {
            coin.Stop();
        }
        else if (sound == Sound.PANIC)
        {
            CrowdPanic.Stop();
        }
        else if (sound == Sound.ZOOMON)
        {
            ZoomOn.Stop();
        }
        else if (sound == Sound.ZOOMIN)
        {
            ZoomIn.Stop();
        }
        else if (sound == Sound.ZOOMOFF)
        {
             ZoomOff.Stop();
        }

        else if (sound == Sound.CROWDCHEER)
        {
             CrowdCheer.Stop();
        }

        else if (sound == Sound.HOVERSTART)
        {
             HoverStart.Stop();
        }

        else if (sound == Sound.HOVER)
        {
             Hover.Stop();
        }

        else if (sound == Sound.HOVERSTOP)
        {
             HoverStop.Stop();
        }
        else if (sound == Sound.CHECKPOINT)
        {
            CheckPoint.Stop();
        }
        else if (sound == Sound.ALIEN_DEATH_1)
        {
             alien_death_1.Stop();
        }

        else if (sound == Sound.ALIEN_DEATH_2)
        {
             alien_death_2.Stop();
        }
        else if (sound == Sound.ALIEN_FIRELONG)
        {
            Alien_FireLong.Stop();
        }

        else if (sound == Sound.ALIEN_IDLE)
        {
            alien_idle.Stop();
        }

        else if (sound == Sound.ALIEN_KEEPING_HOSTAGE)
        {
            alien_while_keeping_hostage.Stop();
        }

        else if (sound == Sound.ALIEN_TELEPORT)
        {
            Alien_Teleport.Stop();
        }

        else if (sound == Sound.UFO_TAKEOFF_FLYING_AWAY)
        {
            ufo_takeoff_flying_away.Stop();
        }

        else if (sound == Sound.PHOTON_SHOTS_WITH_RICOCHETS)
        {
            Photon_shots_with_ricochets.Stop();
        }

        else if (sound == Sound.COPTER)
        {
            copter.Stop();
        }

        else if (sound == Sound.SLOWMO)
        {
            SlowMo.Stop();
        }

    }

    /// <summary>
    /// Stops the sources listed below whatever the settings; GunReload, HitImpact, PartsScatter,
    /// typeSound, FireSound, zombieScream, HoverStart, Hover and HoverStop are not among them.
    /// </summary>
    public void StopAllSounds()
    {
        Rain.Stop();
        Thunder1.Stop();
        Thunder2.Stop();
        Thunder3.Stop();
        MenusBG.Stop();
        Complete.Stop();
        BGMusic2.Stop();
        SillyLaugh.Stop();
        coin.Stop();
        CrowdPanic.Stop();
        ZoomOn.Stop();
        ZoomIn.Stop();
        ZoomOff.Stop();
        ButtonPress.Stop();
        CrowdCheer.Stop();
        CheckPoint.Stop();
        alien_death_1.Stop();
        alien_death_2.Stop();
        Alien_FireLong.Stop();
        alien_idle.Stop();
        Alien_Teleport.Stop();
        alien_while_keeping_hostage.Stop();
        Photon_shots_with_ricochets.Stop();
        ufo_takeoff_flying_away.Stop();
        copter.Stop();
        // The Unity object test is false when SlowMo is unassigned or destroyed, so only this
        // source may be left empty; every other call here needs its source assigned.
        if (SlowMo)
        {
           SlowMo.Stop();
        }
        
    }

    /// <summary>
    /// Stops only the eight alien and UFO sources, leaving music and other effects playing.
    /// </summary>
    public void StopAllAlienAnimationSounds()
    {
        alien_death_1.Stop();
        alien_death_2.Stop();
        Alien_FireLong.Stop();
        alien_idle.Stop();
        Alien_Teleport.Stop();
        alien_while_keeping_hostage.Stop();
        Photon_shots_with_ricochets.Stop();
        ufo_takeoff_flying_away.Stop();
    }

}

using UnityEngine;
using System;

/// <summary>
/// Fires the guns in turn, one per call, from Guns; each entry needs a WeaponLauncher component.
/// </summary>
[Serializable]
public class GunShooter : MonoBehaviour
{
	
    public GameObject[] Guns;
	private bool Shooting;

	private int loopGun;
    private int lastindex = -1; // no gun fired yet, so the first call fires gun 0

	public virtual void  Start ()
	{
	
	}
	
	// Update is called once per frame
	public virtual void  Update ()
	{
	}

	public virtual void Shoot ()
	{

        if (loopGun >= Guns.Length)
        {
            loopGun = 0;
            lastindex = -1; // a new round: gun 0 fires again, even when it is the only gun

        }

        // A gun fires only when the index has moved since the last shot.
        if (lastindex != loopGun)
        {
            lastindex = loopGun;
            ((WeaponLauncher) Guns[loopGun].gameObject.GetComponent(typeof(WeaponLauncher))).Shoot();
        }

        // Moves on to the next gun only while the one last fired still has at least one round
        // loaded.
        if (((WeaponLauncher)Guns[lastindex].gameObject.GetComponent(typeof(WeaponLauncher))).AmmoIn >= 1)
        {
            loopGun++;
        }

    }
	
	public virtual void  Main ()
	{
	}
}

using UnityEngine;

/// <summary>
/// Holds the player's guns; one is shown and in hand at a time. GunIndex is the index of that
/// gun in Guns (KillShotManager picks its emit point by it).
/// </summary>
public class GunHanddle : MonoBehaviour
{
    public WeaponLauncher[] Guns = new WeaponLauncher[0];
    public int GunIndex;
    public WeaponLauncher CurrentGun;

    void Start()
    {
        SwitchGun(GunIndex);
    }

    /// <summary>
    /// The HUD's switch button: the next gun, after the last the first again.
    /// </summary>
    public void SwitchGun()
    {
        if (Guns.Length > 0) SwitchGun((GunIndex + 1) % Guns.Length);
    }

    /// <summary>
    /// Takes gun number index in hand and hides the others. An index outside Guns changes nothing.
    /// </summary>
    public void SwitchGun(int index)
    {
        if (index < 0 || index >= Guns.Length) return;
        GunIndex = index;
        for (int i = 0; i < Guns.Length; i++)
        {
            Guns[i].gameObject.SetActive(i == index);
        }
        CurrentGun = Guns[index];
    }
}

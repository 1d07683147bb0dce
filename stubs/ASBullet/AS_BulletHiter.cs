// Stand-in for the AS_ bullet kit (AS_Bullet, AS_BulletHiter), with this project's GetExpectedDamage.
using UnityEngine;

public class AS_Bullet : MonoBehaviour
{
}

// A part that bullets can hit.
public class AS_BulletHiter : MonoBehaviour
{
    // Damage a bullet does on this part, times the part's multiplier (e.g. higher for a head).
    public int Damage = 100;
    public float DamageMultiply = 1f;
    public AudioClip[] Sounds;

    // Base reaction to a hit; subclasses add sound and effects.
    public virtual void OnHit(RaycastHit hit, AS_Bullet bullet)
    {
    }

    // Plays one of the hit sounds at the point.
    public void AddAudio(Vector3 point)
    {
        if (Sounds != null && Sounds.Length > 0)
            AudioSource.PlayClipAtPoint(Sounds[Random.Range(0, Sounds.Length)], point);
    }

    // The damage a hit here would do; the kit has no distance falloff, so the shooter's position does not change it.
    public int GetExpectedDamage(RaycastHit hit, Vector3 shooterPosition)
    {
        return Mathf.RoundToInt(Damage * DamageMultiply);
    }
}

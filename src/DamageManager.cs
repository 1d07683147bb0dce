using System;
using UnityEngine;

/// <summary>
/// An enemy's or civilian's health. The hit that brings hp to 0 raises OnCivilianKilled or
/// OnEnemyKilled once, then OnEnemyDead for the scripts on this object; later hits do nothing.
/// On a character with an EnemyScript the kill goes through that script, which counts it; a kill
/// by the EnemyScript brings hp to 0 here too, uncounted.
/// </summary>
public class DamageManager : MonoBehaviour
{
    public int hp = 100;
    public bool isCivilian;

    public static event Action OnEnemyKilled;
    public static event Action OnCivilianKilled;
    public event Action<DamageManager> OnEnemyDead;

    /// <summary>
    /// True when this much damage would kill a living character.
    /// </summary>
    public bool WillDie(int damage)
    {
        return hp > 0 && damage >= hp;
    }

    /// <summary>
    /// velocity and suffix come with the hit (callers pass the source position and 0); the damage
    /// does not depend on them.
    /// </summary>
    public void ApplyDamage(int damage, Vector3 velocity, int suffix)
    {
        if (hp <= 0) return;
        hp -= damage;
        if (hp > 0) return;

        EnemyScript enemy = GetComponent<EnemyScript>();
        if (enemy)
        {
            enemy.setDamage(enemy.MAX_HEALTH, velocity);
        }
        else if (isCivilian)
        {
            if (OnCivilianKilled != null) OnCivilianKilled();
        }
        else if (OnEnemyKilled != null)
        {
            OnEnemyKilled();
        }
        if (OnEnemyDead != null) OnEnemyDead(this);
    }
}

// Stand-in for the FPS kit's Damage (on projectiles) and its AItype enum.
using UnityEngine;

public class Damage : MonoBehaviour
{
    // Who fired the projectile.
    public GameObject Owner;
}

// Value 0 roams (picks a new goal from time to time); Attacker goes for its target; Recond keeps its goal.
public enum AItype { Roamer, Attacker, Recond }

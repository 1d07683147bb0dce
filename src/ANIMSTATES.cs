/// <summary>
/// Animator "State" values of the enemy soldiers (ModelAnimatorScript.playAnim). The numbers are
/// the ones the other character scripts use: idle 1, walk 2, shoot 28, death 41, stab 50.
/// </summary>
public class ANIMSTATES
{
    public enum Infantry
    {
        IDLE = 1,
        WALKING = 2,
        FIRE = 28,
        DEATH = 41,
        ATTACK = 50
    }
}

/// <summary>
/// Animator "State" values EnemyScript sets for hits and deaths, beside the values of the other
/// character scripts: hit reaction 17, death 41, lying dead 45, dead body falling 60; the head
/// shot deaths take the free values 37 to 40.
/// </summary>
public class ANIMSTATES14
{
    public enum Infantry
    {
        HIT = 17,
        DeadHeadShot1 = 37,
        DeadHeadShot2 = 38,
        DeadHeadShot3 = 39,
        DeadHeadShot4 = 40,
        Dead = 41,
        DeadGround = 45,
        DeadFall = 60
    }
}

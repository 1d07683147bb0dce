/// <summary>
/// Animator "State" values of the scripted scenes (ModelAnimatorScript.playAnim): the numbers the
/// other character scripts use for idle, the fight blow, hit reaction, death and kissing.
/// </summary>
public class ANIMATIONSTATES
{
    public enum Infantry
    {
        IDLE = 1,
        HITPUNCHKICK = 14,
        HITREACTION = 21,
        DEATH = 41,
        KISS = 49
    }
}

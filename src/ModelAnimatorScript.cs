using UnityEngine;

/// <summary>
/// Drives a character model's Animator through its "State" integer, as the other character
/// scripts do; playAnim takes a state from either enemy state list.
/// </summary>
public class ModelAnimatorScript : MonoBehaviour
{
    /// <summary>
    /// While set, the model goes back to its default animation (State 0) whenever it is enabled.
    /// A script that takes the model over (ParachutLanding) clears it before playing its own.
    /// </summary>
    public bool is_play_default_anim = true;

    Animator _animator;

    public Animator getAnimator
    {
        get { if (_animator == null) _animator = GetComponentInChildren<Animator>(); return _animator; }
    }

    void OnEnable()
    {
        if (is_play_default_anim && getAnimator) getAnimator.SetInteger("State", 0);
    }

    public void playAnim(ANIMSTATES.Infantry state)
    {
        getAnimator.SetInteger("State", (int)state);
    }

    public void playAnim(ANIMATIONSTATES.Infantry state)
    {
        getAnimator.SetInteger("State", (int)state);
    }
}

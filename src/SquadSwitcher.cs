using UnityEngine;

/// <summary>
/// Type of HudScript's _squadSwitcher field, which nothing sets or reads; it has no behaviour of
/// its own.
/// </summary>
public class SquadSwitcher : MonoBehaviour
{
}

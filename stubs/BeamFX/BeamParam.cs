// Stand-in for the laser-beam FX pack (BeamParam, BeamLine): beam settings, nothing is drawn.
using UnityEngine;

public class BeamParam : MonoBehaviour
{
    public Color BeamColor = Color.white;
    public float AnimationSpd = 0.1f;
    public float Scale = 1f;
    public float MaxLength = 32f;
}

public class BeamLine : MonoBehaviour
{
    public Color BeamColor = Color.white;
    public float StartSize = 1f;
    public float AnimationSpd = 0.1f;
    public float MaxLength = 32f;
}

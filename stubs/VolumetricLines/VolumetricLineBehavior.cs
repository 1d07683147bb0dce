// Stand-in for VolumetricLines.VolumetricLineBehavior (line rendering plug-in): state only, nothing is drawn.
using UnityEngine;

namespace VolumetricLines
{
    public class VolumetricLineBehavior : MonoBehaviour
    {
        public float LineWidth { get; set; } = 1f;
    }
}

// Stand-in for UnityEngine.Animator: keeps its parameters and settings; no state machine runs.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public class Animator : Behaviour
    {
        Dictionary<string, object> p;
        Owner own;
        string state;

        public float speed { get; set; } = 1f;

        public bool applyRootMotion { get; set; }

        public AnimatorUpdateMode updateMode { get; set; }

        // Nothing is animated, so there is no root motion.
        public Vector3 deltaPosition => Vector3.zero;

        Dictionary<string, object> P
        {
            get
            {
                if (Owner.Claim(ref own, this)) p = new Dictionary<string, object>();
                return p;
            }
        }

        public void SetInteger(string name, int value) => P[name] = value;

        public int GetInteger(string name) => P.TryGetValue(name, out object v) && v is int i ? i : 0;

        public void SetBool(string name, bool value) => P[name] = value;

        // Also reads a trigger: true once set (no transition consumes it).
        public bool GetBool(string name) => P.TryGetValue(name, out object v) && v is bool b && b;

        public void SetTrigger(string name) => P[name] = true;

        // No blending: the named state is entered at once.
        public void Play(string stateName) => state = stateName;

        public void CrossFade(string stateName, float normalizedTransitionDuration) => state = stateName;

    }
}

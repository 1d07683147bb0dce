// Stand-in for UnityEngine.Animation (legacy): which clips play and for how long; nothing is posed.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1f;
        public float length;
        public float time;
        internal bool playing;
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states;
        Owner own;

        public AnimationClip clip { get; set; }

        Dictionary<string, AnimationState> States
        {
            get
            {
                if (Owner.Claim(ref own, this)) states = new Dictionary<string, AnimationState>();
                return states;
            }
        }

        // A state is made on first use; it lasts as long as the default clip of that name, else 1 s.
        public AnimationState this[string name]
        {
            get
            {
                if (!States.TryGetValue(name, out AnimationState s))
                    States[name] = s = new AnimationState { name = name, length = clip != null && clip.name == name ? clip.length : 1f };
                return s;
            }
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in States.Values) if (s.playing) return true;
                return false;
            }
        }

        public bool IsPlaying(string name) => States.TryGetValue(name, out AnimationState s) && s.playing;

        public bool Play() => clip != null && Play(clip.name);

        // All clips share one layer, so either mode stops the others. A clip already playing
        // is not rewound, as in Unity.
        public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
        {
            AnimationState st = this[animation];
            foreach (AnimationState s in States.Values) if (s != st) s.playing = false;
            if (!st.playing)
            {
                st.time = 0f;
                st.playing = true;
            }
            return true;
        }

        public void CrossFade(string animation, float fadeLength = 0.3f) => Play(animation);

        internal override void OnEngineFrame()
        {
            foreach (AnimationState s in States.Values)
                if (s.playing && (s.time += Time.deltaTime * s.speed) >= s.length) s.playing = false;
        }
    }
}

// Stand-in for UnityEngine.AnimationCurve and Keyframe (headless engine for running the game under .NET).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;

        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        Keyframe[] k;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public Keyframe[] keys
        {
            get => (Keyframe[])k.Clone();
            set
            {
                k = (Keyframe[])(value ?? new Keyframe[0]).Clone();
                Array.Sort(k, (a, b) => a.time.CompareTo(b.time));
            }
        }
        public int length => k.Length;

        public static AnimationCurve Linear(float t0, float v0, float t1, float v1)
        {
            float s = t1 != t0 ? (v1 - v0) / (t1 - t0) : 0f;
            return new AnimationCurve(new Keyframe(t0, v0, 0f, s), new Keyframe(t1, v1, s, 0f));
        }

        // Cubic Hermite between keys, clamped outside the first and last key.
        public float Evaluate(float t)
        {
            if (k.Length == 0) return 0f;
            if (t <= k[0].time) return k[0].value;
            if (t >= k[k.Length - 1].time) return k[k.Length - 1].value;
            int i = 1;
            while (k[i].time < t) i++;
            Keyframe a = k[i - 1], b = k[i];
            float dt = b.time - a.time, s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
            return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * dt * a.outTangent
                + (-2f * s3 + 3f * s2) * b.value + (s3 - s2) * dt * b.inTangent;
        }
    }
}

// Stand-in for UnityEngine.ParticleSystem: emission state and particle lifetime over time; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        float time, sinceStop = float.PositiveInfinity;
        bool emitting, started;

        public float duration = 5f;
        public float startLifetime = 5f;
        public bool loop = true;
        public bool playOnAwake = true;

        public Color startColor { get; set; } = Color.white;

        public float startSize { get; set; } = 1f;

        public bool isPlaying => emitting;

        IEnumerable<ParticleSystem> Systems(bool withChildren) =>
            withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };

        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.started = true;
                if (!ps.emitting)
                {
                    ps.emitting = true;
                    ps.time = 0f;
                }
            }
        }

        public void Stop(bool withChildren = true)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                if (ps.emitting) ps.sinceStop = 0f;
                ps.emitting = false;
            }
        }

        // Alive while emitting or while the last particles still live.
        public bool IsAlive(bool withChildren = true)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
                if (ps.emitting || ps.sinceStop < ps.startLifetime) return true;
            return false;
        }

        internal override void OnEngineFrame()
        {
            // Play-on-awake starts this one system on its first engine frame in this stub, not
            // when the object awakes as in Unity.
            if (!started && playOnAwake) Play(false);
            if (!emitting)
            {
                sinceStop += Time.deltaTime;
                return;
            }
            time += Time.deltaTime;
            if (!loop && time >= duration)
            {
                emitting = false;
                sinceStop = 0f;
            }
        }
    }
}

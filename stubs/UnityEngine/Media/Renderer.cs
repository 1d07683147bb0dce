// Stand-in for UnityEngine.Renderer and its kinds (MeshRenderer, SkinnedMeshRenderer, SpriteRenderer, TrailRenderer): state only.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        Owner own;

        public bool enabled { get; set; } = true;

        // As in Unity, reading material(s) gives this renderer its own copies of the materials it
        // shares (here: with the object it was cloned from); materials set on it are used as they are.
        void Own()
        {
            if (Owner.Claim(ref own, this)) mats = Array.ConvertAll(mats, m => m == null ? null : new Material(m));
        }

        public Material[] materials
        {
            get { Own(); return (Material[])mats.Clone(); }
            set { mats = (Material[])value.Clone(); Owner.Claim(ref own, this); }
        }

        public Material material
        {
            get
            {
                Own();
                if (mats.Length == 0) mats = new[] { new Material((Shader)null) };
                return mats[0];
            }
            set
            {
                Own();
                if (mats.Length == 0) mats = new Material[1];
                mats[0] = value;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
    }
}

// Stand-in for UnityEngine.Mesh and MeshFilter: vertices and their bounds.
namespace UnityEngine
{
    public class Mesh : Object
    {
        Vector3[] verts = new Vector3[0];

        public Bounds bounds { get; set; }

        // As in Unity, the array is a copy each way and setting it recalculates the bounds.
        public Vector3[] vertices
        {
            get => (Vector3[])verts.Clone();
            set
            {
                verts = (Vector3[])value.Clone();
                RecalculateBounds();
            }
        }

        public void RecalculateBounds()
        {
            if (verts.Length == 0)
            {
                bounds = default;
                return;
            }
            Vector3 min = verts[0], max = verts[0];
            foreach (Vector3 v in verts)
            {
                min = new Vector3(Mathf.Min(min.x, v.x), Mathf.Min(min.y, v.y), Mathf.Min(min.z, v.z));
                max = new Vector3(Mathf.Max(max.x, v.x), Mathf.Max(max.y, v.y), Mathf.Max(max.z, v.z));
            }
            bounds = new Bounds((min + max) * 0.5f, max - min);
        }

        // Normals are not kept: nothing reads them headless.
        public void RecalculateNormals() { }

        internal Mesh Copy() => new Mesh { name = name, verts = verts, bounds = bounds };
    }

    public class MeshFilter : Component
    {
        Mesh m;
        Owner own;

        // As in Unity, reading mesh gives this filter its own copy (here: of the mesh it shares
        // with the object it was cloned from).
        public Mesh mesh
        {
            get
            {
                if (Owner.Claim(ref own, this) && m != null) m = m.Copy();
                return m ?? (m = new Mesh());
            }
            set { m = value; Owner.Claim(ref own, this); }
        }
    }
}

// Stand-in for UnityEngine.Collider and its shapes: box, sphere, capsule, mesh (headless engine for running the game under .NET).
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public Collider() => Physics.Hook();

        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

        // World-space axis-aligned box around the shape.
        public Bounds bounds => WorldBounds();

        /// <summary>
        /// Bounds here ignore enabled and give a zero-size box at the transform for a base
        /// collider, whereas Unity gives an empty box for a disabled collider.
        /// </summary>
        internal virtual Bounds WorldBounds() => new Bounds(transform.position, Vector3.zero);

        // Nearest entry point of the ray; a ray starting inside the shape does not hit it, as in Unity.
        internal virtual bool Cast(Ray ray, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            return false;
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            if (!enabled || !Cast(ray, out float d, out Vector3 n) || d > maxDistance) return false;
            hitInfo = new RaycastHit { point = ray.GetPoint(d), normal = n, distance = d, collider = this };
            return true;
        }

        internal Matrix4x4 LocalToWorld => transform.localToWorldMatrix;

        // Length of a local axis after the transform's scale.
        internal float AxisScale(int axis) => ((Vector3)LocalToWorld.GetColumn(axis)).magnitude;

        // World box of a local box, and ray test against a local box (possibly rotated and scaled).
        internal Bounds BoxBounds(Vector3 center, Vector3 size)
        {
            Matrix4x4 m = LocalToWorld;
            Vector3 e = size * 0.5f;
            Bounds b = new Bounds(m.MultiplyPoint3x4(center), Vector3.zero);
            for (int i = 0; i < 8; i++)
                b.Encapsulate(m.MultiplyPoint3x4(center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
            return b;
        }

        internal bool BoxCast(Vector3 center, Vector3 size, Ray ray, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            Matrix4x4 toLocal = transform.worldToLocalMatrix;
            Vector3 o = toLocal.MultiplyPoint3x4(ray.origin) - center, d = toLocal.MultiplyVector(ray.direction), e = size * 0.5f;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axis = -1;
            float sign = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1E-12f)
                {
                    if (o[i] < -e[i] || o[i] > e[i]) return false;
                    continue;
                }
                float t1 = (-e[i] - o[i]) / d[i], t2 = (e[i] - o[i]) / d[i];
                float s = -1f;
                if (t1 > t2) { (t1, t2) = (t2, t1); s = 1f; }
                if (t1 > tmin) { tmin = t1; axis = i; sign = s; }
                tmax = Mathf.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            if (axis < 0 || tmin < 0f) return false;
            Vector3 hit = LocalToWorld.MultiplyPoint3x4(center + o + d * tmin);
            distance = Vector3.Distance(ray.origin, hit);
            // The face normal goes to world space through the inverse transpose: a row of worldToLocal.
            normal = new Vector3(toLocal[axis, 0], toLocal[axis, 1], toLocal[axis, 2]).normalized * sign;
            return true;
        }

        internal static bool SphereCast(Vector3 c, float r, Ray ray, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            Vector3 m = ray.origin - c;
            float b = Vector3.Dot(m, ray.direction), cc = m.sqrMagnitude - r * r;
            if (cc <= 0f) return false;
            float disc = b * b - cc;
            if (b > 0f || disc < 0f) return false;
            distance = -b - Mathf.Sqrt(disc);
            normal = (ray.GetPoint(distance) - c).normalized;
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override Bounds WorldBounds() => BoxBounds(center, size);
        internal override bool Cast(Ray ray, out float distance, out Vector3 normal) => BoxCast(center, size, ray, out distance, out normal);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        float WorldRadius => radius * Mathf.Max(AxisScale(0), Mathf.Max(AxisScale(1), AxisScale(2)));
        internal override Bounds WorldBounds() => new Bounds(LocalToWorld.MultiplyPoint3x4(center), Vector3.one * (2f * WorldRadius));
        internal override bool Cast(Ray ray, out float distance, out Vector3 normal) =>
            SphereCast(LocalToWorld.MultiplyPoint3x4(center), WorldRadius, ray, out distance, out normal);
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        // 0, 1, 2: the capsule's length runs along local X, Y or Z.
        public int direction { get; set; } = 1;

        // World end points of the inner segment, and the world radius.
        void Shape(out Vector3 p0, out Vector3 p1, out float r)
        {
            int a = direction, b = (a + 1) % 3, c = (a + 2) % 3;
            r = radius * Mathf.Max(AxisScale(b), AxisScale(c));
            float half = Mathf.Max(height * AxisScale(a) * 0.5f - r, 0f);
            Vector3 mid = LocalToWorld.MultiplyPoint3x4(center), axis = ((Vector3)LocalToWorld.GetColumn(a)).normalized;
            p0 = mid - axis * half;
            p1 = mid + axis * half;
        }

        internal override Bounds WorldBounds()
        {
            Shape(out Vector3 p0, out Vector3 p1, out float r);
            Bounds b = new Bounds(p0, Vector3.one * (2f * r));
            b.Encapsulate(new Bounds(p1, Vector3.one * (2f * r)));
            return b;
        }

        // The capsule is the union of the side of a cylinder and two end spheres: the first hit is the nearest of the three.
        internal override bool Cast(Ray ray, out float distance, out Vector3 normal)
        {
            Shape(out Vector3 p0, out Vector3 p1, out float r);
            distance = float.PositiveInfinity;
            normal = Vector3.zero;
            Vector3 seg = p1 - p0, m = ray.origin - p0;
            float len = seg.magnitude;
            Vector3 ax = len > 0f ? seg / len : Vector3.up;
            float s0 = Mathf.Clamp(Vector3.Dot(m, ax), 0f, len);
            if ((ray.origin - (p0 + ax * s0)).sqrMagnitude <= r * r) return false;
            if (SphereCast(p0, r, ray, out float d, out Vector3 n) && d < distance) { distance = d; normal = n; }
            if (SphereCast(p1, r, ray, out d, out n) && d < distance) { distance = d; normal = n; }
            Vector3 dp = ray.direction - ax * Vector3.Dot(ray.direction, ax), mp = m - ax * Vector3.Dot(m, ax);
            float A = dp.sqrMagnitude, B = 2f * Vector3.Dot(mp, dp), C = mp.sqrMagnitude - r * r, disc = B * B - 4f * A * C;
            if (A > 1E-12f && disc >= 0f)
            {
                float t = (-B - Mathf.Sqrt(disc)) / (2f * A), s = Vector3.Dot(m + ray.direction * t, ax);
                if (t >= 0f && s >= 0f && s <= len && t < distance) { distance = t; normal = (mp + dp * t).normalized; }
            }
            return !float.IsPositiveInfinity(distance);
        }
    }

    // Tested as the box around its mesh.
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }

        internal override Bounds WorldBounds() => sharedMesh != null ? BoxBounds(sharedMesh.bounds.center, sharedMesh.bounds.size) : base.WorldBounds();
        internal override bool Cast(Ray ray, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            // The ray is tested against the box around the mesh's local bounds, so hits can land
            // in empty corners or on faces that Unity's per-triangle test would not report.
            return sharedMesh != null && BoxCast(sharedMesh.bounds.center, sharedMesh.bounds.size, ray, out distance, out normal);
        }
    }
}

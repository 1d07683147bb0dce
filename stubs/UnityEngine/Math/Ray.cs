// Stand-in for UnityEngine.Ray and Plane (headless engine for running the game under .NET).
using System;

namespace UnityEngine
{
    public struct Ray
    {
        Vector3 o, d;

        public Ray(Vector3 origin, Vector3 direction) { o = origin; d = direction.normalized; }

        public Vector3 origin { get => o; set => o = value; }
        public Vector3 direction { get => d; set => d = value.normalized; }
        public Vector3 GetPoint(float distance) => o + d * distance;
        public override string ToString() => $"Origin: {o}, Dir: {d}";
    }

    public struct Plane
    {
        public Vector3 normal;
        public float distance;

        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            normal = inNormal.normalized;
            distance = -Vector3.Dot(normal, inPoint);
        }
        public Plane(Vector3 inNormal, float d) { normal = inNormal.normalized; distance = d; }

        public float GetDistanceToPoint(Vector3 p) => Vector3.Dot(normal, p) + distance;

        // enter is the distance along the ray; false when parallel or the plane is behind.
        public bool Raycast(Ray ray, out float enter)
        {
            float vd = Vector3.Dot(ray.direction, normal), nd = -Vector3.Dot(ray.origin, normal) - distance;
            if (Mathf.Approximately(vd, 0f))
            {
                enter = 0f;
                return false;
            }
            enter = nd / vd;
            return enter > 0f;
        }
    }
}

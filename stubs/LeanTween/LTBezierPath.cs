// Stand-in for LeanTween's LTBezierPath: cubic bezier curves, each given by 4 points.
using UnityEngine;

public class LTBezierPath
{
    // In groups of 4 per curve, in LeanTween's order: start, end control, start control, end.
    public Vector3[] pts;

    public LTBezierPath(Vector3[] pts)
    {
        this.pts = pts;
    }

    // The point at ratio 0..1 along the whole path; each curve takes an equal share.
    public Vector3 point(float ratio)
    {
        int curves = pts.Length / 4;
        float f = Mathf.Clamp01(ratio) * curves;
        int i = System.Math.Min((int)f, curves - 1);
        float t = f - i, u = 1f - t;
        Vector3 a = pts[i * 4], c2 = pts[i * 4 + 1], c1 = pts[i * 4 + 2], b = pts[i * 4 + 3];
        return a * (u * u * u) + c1 * (3f * u * u * t) + c2 * (3f * u * t * t) + b * (t * t * t);
    }
}

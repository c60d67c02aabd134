/*
 * A quadratic Bezier curve from p0 to p2, pulled toward the middle control point p1. GetCurvePoint
 * weights the three current positions. The gizmos draw the curve, black handle lines from each end
 * to p1, green end spheres and a yellow control sphere.
 */
using UnityEngine;

public class BCurve2 : AbstractBCurve
{
    public Transform p0;
    public Transform p1;
    public Transform p2;

    public override Transform P0
    {
        get
        {
            return p0;
        }
    }

    public override Transform P_Last
    {
        get
        {
            return p2;
        }
    }

    public override Vector3 GetCurvePoint(float t)
    {
        // The Bernstein weights (1-t)², 2t(1-t) and t² always sum to 1. At t = 0.5 they are 0.25,
        // 0.5 and 0.25, so the point lies halfway between p1 and the midpoint of p0 and p2.
        return
            (1 - t) * (1 - t) * p0.position
          +       2 * t * (1 - t) * p1.position
          + t * t * p2.position;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.magenta;
        DrawBezier();

        Gizmos.color = Color.black;
        // Both handles end at p1, the single control point shared by the two ends.
        Gizmos.DrawLine(p0.position, p1.position);
        Gizmos.DrawLine(p2.position, p1.position);

        DrawCPs();
    }

    void DrawCPs()
    {
        Gizmos.color = Color.green;
        DrawCP(p0.position);
        DrawCP(p2.position);

        Gizmos.color = Color.yellow;
        DrawCP(p1.position);
    }

    void DrawCP(Vector3 position)
    {
        Gizmos.DrawWireSphere(position, .1f);
    }
}

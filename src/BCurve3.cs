/*
 * A cubic Bezier curve from p0 to p3, shaped by the control points p1 and p2. GetCurvePoint sums
 * the four current positions with cubic Bernstein weights. The gizmos draw the curve, one black
 * handle per end (p0 to p1 and p3 to p2), green end spheres and yellow control spheres.
 */
using UnityEngine;

public class BCurve3 : AbstractBCurve
{
    public Transform p0;
    public Transform p1;
    public Transform p2;
    public Transform p3;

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
            return p3;
        }
    }

    public override Vector3 GetCurvePoint(float t)
    {
        // The weights are (1-t)³, 3t(1-t)², 3t²(1-t) and t³. At t = 0.5 they are 0.125, 0.375,
        // 0.375 and 0.125. The curve therefore starts exactly at p0 (t = 0) and ends at p3 (t =
        // 1), without passing through p1 or p2.
        return
            (1 - t) * (1 - t) * (1 - t) * p0.position
          + 3 * t * (1 - t) * (1 - t) * p1.position
          + 3 * t * t * (1 - t) * p2.position
          + t * t * t * p3.position;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.magenta;
        DrawBezier();

        Gizmos.color = Color.black;
        Gizmos.DrawLine(p0.position, p1.position);
        Gizmos.DrawLine(p3.position, p2.position);

        DrawCPs();
    }

    void DrawCPs()
    {
        Gizmos.color = Color.green;
        DrawCP(p0.position);
        DrawCP(p3.position);

        Gizmos.color = Color.yellow;
        DrawCP(p1.position);
        DrawCP(p2.position);
    }

    void DrawCP(Vector3 position)
    {
        Gizmos.DrawWireSphere(position, .1f);
    }
}

/*
 * A quartic Bezier curve from p0 to p4 with three inner control points. GetCurvePoint weights the
 * five current positions by the binomial coefficients 1, 4, 6, 4, 1. The gizmos draw the curve,
 * the whole black control polygon p0 to p4, green end spheres and yellow inner spheres.
 */
using UnityEngine;

public class BCurve4 : AbstractBCurve
{
    public Transform p0;
    public Transform p1;
    public Transform p2;
    public Transform p3;
    public Transform p4;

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
            return p4;
        }
    }

    public override Vector3 GetCurvePoint(float t)
    {
        // At t = 0.5 every (1-t) and t factor is 0.5, so the weights become 1/16, 4/16, 6/16, 4/16
        // and 1/16. p2 then contributes most, and the weights still sum to 1.
        return
            (1 - t) * (1 - t) * (1 - t) * (1 - t) * p0.position
          + 4 * t * (1 - t) * (1 - t) * (1 - t) * p1.position
          + 6 * t * t * (1 - t) * (1 - t) * p2.position
          + 4 * t * t * t * (1 - t) * p3.position
          + t * t * t * t * p4.position;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.magenta;
        DrawBezier();

        Gizmos.color = Color.black;
        // Unlike the lower orders, the polygon is drawn segment by segment through every control
        // point, not only the two end handles.
        Gizmos.DrawLine(p0.position, p1.position);
        Gizmos.DrawLine(p1.position, p2.position);
        Gizmos.DrawLine(p2.position, p3.position);
        Gizmos.DrawLine(p3.position, p4.position);

        DrawCPs();
    }

    void DrawCPs()
    {
        Gizmos.color = Color.green;
        DrawCP(p0.position);
        DrawCP(p4.position);

        Gizmos.color = Color.yellow;
        DrawCP(p1.position);
        DrawCP(p2.position);
        DrawCP(p3.position);
    }

    void DrawCP(Vector3 position)
    {
        Gizmos.DrawWireSphere(position, .1f);
    }
}

/*
 * A straight-line Bezier segment between the transforms p0 and p1. P0 and P_Last expose its ends
 * to AbstractBCurve. GetCurvePoint blends the two current positions. The gizmo hook draws the
 * inherited DrawBezier in magenta, then green spheres at both ends.
 */
using UnityEngine;

public class BCurve1 : AbstractBCurve
{
    public Transform p0;
    public Transform p1;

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
            return p1;
        }
    }

    public override Vector3 GetCurvePoint(float t)
    {
        // t = 0.5 gives the midpoint. t is not clamped, so values outside 0..1 extend past the end
        // points along the same line.
        return (1 - t) * p0.position
             + t * p1.position;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.magenta;
        DrawBezier();
        DrawCPs();
    }

    void DrawCPs()
    {
        Gizmos.color = Color.green;
        DrawCP(p0.position);
        DrawCP(p1.position);
    }

    void DrawCP(Vector3 position)
    {
        Gizmos.DrawWireSphere(position, .1f);
    }
}

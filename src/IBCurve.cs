/*
 * Curve contract: it samples a Vector3 at parameter t and exposes the first and last Transforms.
 */
using UnityEngine;

public interface IBCurve {

    Vector3 GetCurvePoint(float t);

    Transform P0 { get; }

    Transform P_Last { get; }

}

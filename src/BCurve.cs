/*
 * Base for curve components that expose two end transforms and a point for any t. DrawBezier draws
 * the curve as 20 straight gizmo lines.
 */
using UnityEngine;

public abstract class AbstractBCurve : MonoBehaviour, IBCurve
{
	public abstract Transform P0 {get;}
	public abstract Transform P_Last {get;}

	public abstract Vector3 GetCurvePoint(float t);
	
	int previewSegments = 20;
	
	protected void DrawBezier ()
	{
		float incremt = 0f;
		float t1 = 0f;
		
		for(int i = 0; i < previewSegments; i ++)
		{
			// Each segment ends 1/20 after its start, so the segments join at t = 0, 0.05 and so
			// on up to 1.
			t1 = incremt + (1f/previewSegments);
			DrawBezierSegment(incremt, t1);
			incremt = t1;			
		}
	}
	
	void DrawBezierSegment(float t0, float t1)
	{
		Gizmos.DrawLine(GetCurvePoint(t0), GetCurvePoint(t1));
	}
}

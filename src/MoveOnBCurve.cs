/*
 * Moves its GameObject along bCurve over time. t runs between 0 and 1 (backwards when reversed) at
 * speed / distance per unit of the Services.GameTime tpf value. Easer maps t into
 * minPosition..maxPosition, and the CurvePos setter places the transform at that curve point. At
 * the end the component snaps to the end position, disables itself and raises MoveDone. Reset, run
 * on enable, puts it back at the start.
 */
using System;
using UnityEngine;

public class MoveOnBCurve : MonoBehaviour
{
    public AbstractBCurve bCurve;

    /// <summary>
    /// Raised once per completed run, after the component has disabled itself.
    /// </summary>
    public event Action MoveDone;
    
    public float speed = 1f;
    public bool reversed = false;

    public bool automaticallyStart = true;
    public bool resetOnEnable = true;

    private Transform myTr;
    private Transform MyTr
    {
        get
        {
            if(myTr == null)
			{
                myTr = transform;
            }
            return myTr;
        }
    }

    /// <summary>
    /// Assigning CurvePos does nothing at all without a curve, not even storing the value.
    /// </summary>
    [SerializeField]
    private float curvePos;
    public float CurvePos
    {
        get
        {
            return curvePos;
        }
        set
        {
            if (bCurve != null)
            {
                curvePos = value;
                MyTr.position = bCurve.GetCurvePoint(curvePos);
            }
        }
    }

    void Start()
    {
        // Start runs after OnEnable, so with automaticallyStart off the object has already been
        // reset to its start point before it stops.
        enabled = automaticallyStart;
    }

    void OnEnable()
    {
        if (resetOnEnable)
        {
            Reset();
        }
    }

    /// <summary>
    /// distance is the range length, clamped to 0.001..1. Shorter ranges finish sooner: a range of
    /// 0.2..0.7 at speed 1 gives distance 0.5, so t covers 0..1 in 0.5 time units.
    /// </summary>
    private float t, distance = 1f;

    public float minPosition = 0f;
    public float maxPosition = 1f;

    public EaserEase easeType = EaserEase.InOutSine;

    void Update () 
    {
        if (reversed)
        {
            t-= Services.GameTime.tpf * speed/distance;
        }
        else
        {
            t += Services.GameTime.tpf * speed / distance;
        }
        // Clamping lets the end checks below fire on the frame t passes its limit.
        t = Mathf.Clamp01(t);

        CurvePos = Easer.Ease(easeType, minPosition, maxPosition, t);
        
        if (reversed)
        {
            if (t <= 0f)
            {
                CurvePos = minPosition;

                enabled = false;

                if (MoveDone != null)
                {
                    MoveDone();
                }
            }
        }
        else
        {
            if (t >= 1f)
            {
                CurvePos = maxPosition;

                enabled = false;

                if (MoveDone != null)
                {
                    MoveDone();
                }
            }
        }
    }

    /// <summary>
    /// Starts at t = 1 and maxPosition when reversed, otherwise at t = 0 and minPosition.
    /// </summary>
    void Reset()
    {
        t = reversed ? 1f : 0f;

        distance = Mathf.Clamp(maxPosition - minPosition, .001f, 1f);

        CurvePos = reversed ? maxPosition : minPosition;
    }

    public void PreviewCalculation()
    {
        // Maps the stored curvePos back into 0..1 within the range, then eases it. This local t
        // leaves the running t field untouched.
        float t = (curvePos-minPosition)/(maxPosition-minPosition);
        CurvePos = Easer.Ease(easeType, minPosition, maxPosition, t);
    }

    /// <summary>
    /// Reuses an existing component or adds one. Enabling a component that was disabled triggers
    /// OnEnable, and with it Reset. If it is already enabled, no reset happens.
    /// </summary>
    public static MoveOnBCurve Begin(GameObject go, AbstractBCurve bCurve)
    {
        var moveOnBCurve = go.GetComponent<MoveOnBCurve>();

        if (moveOnBCurve == null)
        {
            moveOnBCurve = go.AddComponent<MoveOnBCurve>();
        }

        moveOnBCurve.bCurve = bCurve;
        moveOnBCurve.enabled = true;

        return moveOnBCurve;
    }
}

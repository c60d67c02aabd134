/*
 * Every public call clamps t, maps it through Curve and blends from toward to by the result. Out
 * and InOut curves are built from their In curve, Out as 1 - In(1 - t) and InOut through InOut, so
 * changing an In formula changes its whole family.
 */
using UnityEngine;
using System;

/// <summary>
/// Easing curves named by EaserEase: t runs from 0 (from) to 1 (to) and is clamped to that range.
/// </summary>
public static class Easer
{
    public static float Ease(EaserEase ease, float from, float to, float t)
    {
        return from + (to - from) * Curve(ease, Mathf.Clamp01(t));
    }

    public static Vector3 EaseVector3(EaserEase ease, Vector3 from, Vector3 to, float t)
    {
        return from + (to - from) * Curve(ease, Mathf.Clamp01(t));
    }

    const float Back = 1.70158f;

    static float Curve(EaserEase ease, float t)
    {
        switch (ease)
        {
            case EaserEase.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
            case EaserEase.OutSine: return (float)Math.Sin(t * Math.PI / 2);
            case EaserEase.InOutSine: return (1f - (float)Math.Cos(t * Math.PI)) / 2f;
            // Back and Elastic curves leave the 0 to 1 range despite the clamp: InBack at t = 0.5
            // gives about -0.088, so eased values can overshoot from or to.
            case EaserEase.InBack: return t * t * ((Back + 1) * t - Back);
            case EaserEase.OutBack: return 1f - Curve(EaserEase.InBack, 1f - t);
            case EaserEase.InCubic: return t * t * t;
            case EaserEase.OutCubic: return 1f - Curve(EaserEase.InCubic, 1f - t);
            case EaserEase.InElastic: return t == 0 || t == 1 ? t : -(float)(Math.Pow(2, 10 * t - 10) * Math.Sin((t * 10 - 10.75) * 2 * Math.PI / 3));
            case EaserEase.OutElastic: return 1f - Curve(EaserEase.InElastic, 1f - t);
            case EaserEase.OutBounce: return Bounce(t);
            case EaserEase.InBounce: return 1f - Bounce(1f - t);
            case EaserEase.InOutBack: return InOut(EaserEase.InBack, t);
            case EaserEase.InOutCubic: return InOut(EaserEase.InCubic, t);
            case EaserEase.InOutElastic: return InOut(EaserEase.InElastic, t);
            case EaserEase.InOutBounce: return InOut(EaserEase.InBounce, t);
        }
        // An ease with no case here moves linearly.
        return t;
    }

    /// <summary>The In curve over the first half, mirrored over the second.</summary>
    static float InOut(EaserEase inEase, float t)
    {
        // With InCubic, t = 0.25 gives 0.5³/2 = 0.0625, and t = 0.75 gives 1 - 0.0625 = 0.9375.
        return t < 0.5f ? Curve(inEase, 2 * t) / 2f : 1f - Curve(inEase, 2 - 2 * t) / 2f;
    }

    static float Bounce(float t)
    {
        const float n = 7.5625f, d = 2.75f;
        if (t < 1 / d) return n * t * t;
        // The assignment inside the product shifts t before the second factor reads it, so each
        // branch squares the shifted t.
        if (t < 2 / d) return n * (t -= 1.5f / d) * t + 0.75f;
        if (t < 2.5f / d) return n * (t -= 2.25f / d) * t + 0.9375f;
        return n * (t -= 2.625f / d) * t + 0.984375f;
    }
}

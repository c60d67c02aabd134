/// <summary>
/// Easing curves: in, out and in-out forms of sine, back, cubic, elastic and bounce, numbered from
/// zero.
/// </summary>
public enum EaserEase
{
    InSine,
    OutSine,
    InOutSine,
    InBack,
    OutBack,
    InOutBack,
    InCubic,
    OutCubic,
    InOutCubic,
    InElastic,
    OutElastic,
    InOutElastic,
    InBounce,
    OutBounce,
    InOutBounce,
}

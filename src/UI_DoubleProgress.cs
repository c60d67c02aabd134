using UnityEngine;
using System.Collections;
using Edelweiss.Coroutine;

/// <summary>
/// 	Gradual progress bar that animates value from one value to an another.
/// <para>	Contains two parts - Overcharge bar and GradualProgressBar.</para>
/// <para>	Standard setup is:
/// <para>	- Gradual and animate is on.</para>
/// <para>	- Overcharge animate is off. </para>
///  </para>
/// <para>	Usage: Set value via setter, it will animate the progress.</para>
/// </summary>

public class UI_DoubleProgress : MonoBehaviour
{
    // =============================== OPTIONS

    /// <summary>
    /// The front progress script.
    /// </summary>
    public UI_GradualProgress frontProgress;

    /// <summary>
    /// The back progress animator.
    /// </summary>
    public UI_GradualProgress backProgress;

    /// <summary>
    /// If set to <c>true</c> animates on decrease.
    /// </summary>
    public bool animateDown = true;

    /// <summary>
    /// If set to <c>true</c> animates on increase.
    /// </summary>
    public bool animateUp = false;

    /// <summary>
    /// The animate delay.
    /// </summary>
    public float animateDelay = 1f;

    /// <summary>
    /// The animate speed.
    /// </summary>
    public float animateSpeed = 1f;

    /// <summary>
    /// The type of the animation.
    /// </summary>
    public EaserEase easeType = EaserEase.OutSine;

    // =============================== IMPLEMENTATION

    /// <summary>
    /// Back coroutine. Used when second value is set before first one is animated.
    /// </summary>
    SafeCoroutine animateCoroutine;

    /// <summary>
    /// The value intern.
    /// </summary>
    float _value;
    public float Value
    {
        get { return _value; }
        set
        {
            // Equal values change nothing, including a no-op SetValueHard.
            if (value > _value)
            {
                if (animateUp)
                {
                    this._value = value;
                    // Growth: the back bar jumps, then the front bar follows after the delay.
                    backProgress.Animate = false;
                    backProgress.Value = this._value;
                    Animate(frontProgress, this._value, animateDelay);
                }
                else
                {
                    SetValueHard(value);
                }
                
            }
            else if (value < _value)
            {
                if (animateDown)
                {
                    this._value = value;
                    // Shrink: the front bar jumps, then the back bar trails down after the delay.
                    frontProgress.Animate = false;
                    frontProgress.Value = this._value;
                    Animate(backProgress, this._value, animateDelay);
                }
                else
                {
                    SetValueHard(value);
                }
            }
        }
    }

     void Awake ()
     {
         // Copied once in Awake; later option changes do not reach the bars.
         frontProgress.gradualSpeed = animateSpeed;
         frontProgress.easeType = easeType;
         backProgress.gradualSpeed = animateSpeed;
         backProgress.easeType = easeType;
     }

    public void SetValueHard(float value)
    {
        this._value = value;
        frontProgress.Animate = false;
        frontProgress.Value = this._value;
        backProgress.Animate = false;
        backProgress.Value = this._value;
    }
    

    void Animate(UI_GradualProgress progress, float value, float delay)
    {
        // Stops a pending delayed animation so only the newest target is applied.
        if (animateCoroutine != null) 
        {
            if (animateCoroutine.IsRunning)
            {
                animateCoroutine.Stop();
            }
            animateCoroutine = null;
        }
        //@info: Don't expand following line. Correct assignment of coroutine is important here!
        this.animateCoroutine = this.StartSafeCoroutine(AnimateCoroutine(progress, value, delay));
    }

    IEnumerator AnimateCoroutine(UI_GradualProgress progress, float value, float delay)
    {
        // Disabling halts any animation in progress; setting Value enables it again.
        progress.enabled = false;
        yield return new WaitForSeconds(delay);

        progress.Animate = true;
        progress.Value = value;
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 	Gradual progress bar that animates value from one value to an another.
/// <para>	Usage: Set value via setter, it will animate the progress.</para>
/// </summary>

[RequireComponent(typeof(Slider))]
public class UI_GradualProgress : MonoBehaviour 
{
	Slider slider;
	Slider Slider
	{
		get
		{
			if (slider == null)
			{
				slider = GetComponent<Slider>();
			}
			return slider;
		}
	}
	
	float startValue, endValue;
	float t;
	
	// =============================== ANIMATE OPTIONS

	/// <summary>
	/// The type of the animation.
	/// </summary>
	public EaserEase easeType = EaserEase.InOutSine;

	/// <summary>
	/// The animate speed.
	/// </summary>
	public float gradualSpeed = 1f;

	/// <summary>
	/// Sets the animation on or off.
	/// </summary>
	/// <value><c>true</c> if animate; otherwise, <c>false</c>.</value>
	public bool Animate {get; set;}

	// ---------- OPTIONS END -----------
	
	
	
	public float Value
	{
		get { return Slider.value; }
		set
		{
			if(value != Slider.value)
			{
				if(Animate)
				{
		            // Restarts from the current slider position, so retargeting mid animation
		            // stays smooth.
		            this.startValue = Slider.value;
					this.endValue = value;
					this.t = 0;
					enabled = true;
				}
				else
				{
		            this.Slider.value = value;
				}
			}
		}
	}
	
	void Start () 
	{
		// Overrides the default false, so anything set before Start will not animate.
		Animate = true;
		enabled = false; 
	}

	void Update ()
	{
		t += Services.GameTime.tpf * gradualSpeed;
		Slider.value = Easer.Ease(easeType, startValue, endValue, t);
		if( t >= 1)
		{
			t = 0;
			// Forces the exact end value after the last eased step.
			Slider.value = endValue;
			enabled = false;
		}
	}
}

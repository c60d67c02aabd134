/*
 * Shows a number on the attached Text, rounded to an int. When Animate is on, a new Value records
 * start and end and enables the component. Update then advances t by Services.GameTime.tpf times
 * gradualSpeed and shows each eased value. Once t reaches 1 it snaps to the end and disables
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 	Gradual counter.
/// <para>	Progress goes from value to value.</para>
/// </summary>

[RequireComponent(typeof(Text))]
public class UI_GradualCounter : MonoBehaviour 
{
	Text label;
	Text Label
	{
		get
		{
			if (label == null)
			{
				label = GetComponent<Text>();
			}
			return label;
		}
	}
	
	float startValue, endValue;
	float t;
	
	// =============================== ANIMATE OPTIONS
	
	public EaserEase easeType = EaserEase.OutSine;
	public float gradualSpeed = 1f;

	/// <summary>
	/// Sets the animation on/off.
	/// </summary>
	/// <value><c>true</c> if animate; otherwise, <c>false</c>.</value>
	public bool Animate {get; set;}

	// ---------- OPTIONS END -----------
	
	
	float valueIntern = -999.9f;
	float ValueIntern
	{
		get { return valueIntern; }
		set
		{
			// The text is rebuilt only when the value actually changes.
			if(value != valueIntern)
			{
				valueIntern = value;
				Label.text = "" + Mathf.RoundToInt(valueIntern);
			}
		}
	}
	
	public float Value
	{
		get { return ValueIntern; }
		set
		{
			if(value != ValueIntern)
			{
				if(Animate)
				{
					// Starts from the value now shown, so a new target set mid-animation continues
					// from where the counter stands.
					this.startValue = ValueIntern;
					this.endValue = value;
					this.t = 0;
					enabled = true;
				}
				else
				{
					this.ValueIntern = value;
				}
			}
		}
	}
	
	void Start () 
	{
		// Turns Animate on, overriding any setting made before Start, and stays idle until a Value
		// is set.
		Animate = true;
		enabled = false; 
	}

	void Update ()
	{
		// If tpf adds up to 1 per second, gradualSpeed 2 finishes an animation in about half a
		// second.
		t += Services.GameTime.tpf * gradualSpeed;

		ValueIntern = Easer.Ease(easeType, startValue, endValue, t);
		if( t >= 1)
		{
			t = 0;
			ValueIntern = endValue;
			enabled = false;
		}
	}
}

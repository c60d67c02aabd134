/*
 * Fades a full-screen black GUITexture by reading fadeCurve's alpha while t runs from 0 to 1 over
 * the given duration. The texture starts opaque and visible, and the component stays disabled
 * until Fade enables it. At the end it hides the texture if the final alpha is 0.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class ScreenFader : MonoBehaviour 
{
	public AnimationCurve fadeCurve;
	GUITexture texture;
	float t;
	float duration = 1f;
	bool startsFaded = true;

	void Start ()
	{
		texture = GetComponent<GUITexture>();
		texture.color = new Color(0f, 0f, 0f, startsFaded ? 1f : 0f);
		texture.enabled = startsFaded;
		this.enabled = false;
	}
	
	void Update ()
	{
		// With duration 2, t reaches 1 after about two seconds of scaled time.
		t += Time.deltaTime/duration;
		
		float a = fadeCurve.Evaluate(t);
		texture.color = new Color(0f, 0f, 0f, a);
		
		if(t >= 1)
		{
			this.enabled = false;
			texture.enabled = a > 0;
		}
		
	}
	
	public void Fade(float duration)
	{
		this.duration = duration;
		t = 0;
		texture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		texture.enabled = true;
		this.enabled = true;
	}
}

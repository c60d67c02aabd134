/*
 * Shows loaded splash textures one at a time on meshRenderer's material, moving on with each tick
 * of a repeating Timer. The Timer's period is the "splashTime" value from DataProvider.Misc.
 * SplashLoader adds textures as they load and calls StartDisplayingSplashes after the first one.
 * When the list runs out, the timer keeps ticking until AllSplashesLoaded is true, then stops and
 * sends doneTargetMethod to doneTarget.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(ScreenFader))]
public class SplashDisplayer : MonoBehaviour 
{
	public MeshRenderer meshRenderer;
	Timer timer;
	public string doneTargetMethod = string.Empty;
	public GameObject doneTarget;
	bool allSplashesLoaded;
	ScreenFader fader;
	
	IList<Texture2D> splashes	= new List<Texture2D>();
	int currentSplash			= -1;
	public bool fadeSplashes	= true;
	
	public bool AllSplashesLoaded
	{
		get { return allSplashesLoaded;  }
		set 
		{ 
			allSplashesLoaded = value; 
			// Covers loading that finishes while no timer is running, so the done message is still
			// sent.
			if(allSplashesLoaded && !timer.Active)
			{
				doneTarget.SendMessage(doneTargetMethod, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	ScreenFader Fader
	{
		get
		{
			if(fader == null)
			{
				fader = GetComponent<ScreenFader>();
			}
			return fader;
		}
	}
	
	void Start () 
	{
		
		if(doneTarget == null)
		{
			doneTarget = this.gameObject;
		}
		
		timer = new Timer ();
		timer.Time = float.Parse(DataProvider.Misc.GetValue("splashTime"));
		// With AutoOff off, the timer starts a new period after each tick instead of stopping.
		timer.AutoOff = false;
		timer.TimeIsUpEvent += NextSplash;
		timer.Active = false;
	}
	
	void Update ()
	{
		timer.Update (Time.deltaTime);
	}
	
	void NextSplash()
	{
		if(HasMoreSplashes())
		{
			meshRenderer.material.mainTexture = GetNextSplash();
			if(fadeSplashes)
			{
				// Each fade lasts exactly as long as one splash is shown.
				Fader.Fade(timer.Time);
			}
		}
		else if(AllSplashesLoaded)
		{
			timer.Active = false;
			doneTarget.SendMessage(doneTargetMethod, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			// do nothing and wait till loading is finished
		}
	}
	
	public void AddSplash(Texture2D splash)
	{
		splashes.Add(splash);
	}
	
	bool HasMoreSplashes()
	{
		
		// currentSplash starts at -1, meaning none shown. With 3 splashes, index 1 gives 1 < 2 so
		// more remain; index 2 gives none.
		return currentSplash < splashes.Count - 1;
	}
	
	Texture2D GetNextSplash()
	{
		currentSplash ++;
		return splashes[currentSplash];
	}
	
	public void StartDisplayingSplashes()
	{
		NextSplash();
		timer.Active = true;
	}
}

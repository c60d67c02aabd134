/*
 * Calls Done after a set time. Launch resets and activates a timer that OnUpdate advances with
 * frame time. The timer's time-up event calls Done, and OnStop deactivates it.
 */
using UnityEngine;

public class SAS_Wait : Abstract_SAS_ScriptAction {

	public float time;
	private Timer timer;
	
	protected override void OnInit ()
	{
		timer = new Timer();
		timer.Time = time;
		timer.AutoOff = true;
		timer.TimeIsUpEvent += Done;
		timer.Active = false;
        timer.UpdatingMono = this;
	}
	
	protected override void OnUpdate (float tpf)
	{
		timer.Update(tpf);
	}
	
	protected override void OnLaunch ()
	{		
		timer.ResetTime();
		timer.Active = true;
	}

	protected override void OnStop ()
	{
		timer.Active = false;
	}
}

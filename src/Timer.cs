/*
 * Countdown timer advanced by its owner calling Update. In scaled mode it subtracts the time
 * passed in. In RealTime mode it measures against realtimeSinceStartup instead. When the remaining
 * time reaches zero it adds one period back, turns itself off if AutoOff is set and raises
 * TimeIsUpEvent. An optional UpdatingMono is enabled and disabled along with Active.
 */
using UnityEngine;

public class Timer 
{
	public delegate void TimeDelegate();
	public event TimeDelegate TimeIsUpEvent;
	
	float remainingTime, timeToTime, nextTime;
	MonoBehaviour mono;
	
	bool realTime;
	
	bool active = true;
	
	bool autoOff = true;
	
	public float RemainingTime
	{
		get { return remainingTime;  }
	}
	
	/// <summary>
	/// Sets only the remaining time. The period in Time stays the same, so later cycles return to
	/// the full period.
	/// </summary>
	public void LoadRemainingTime(float time)
	{
		if(RealTime)
		{
			nextTime = UnityEngine.Time.realtimeSinceStartup + time;
			remainingTime = time;
		}
		else
		{
			remainingTime = time;
		}
	}
	
	public float Time
	{
		get { return timeToTime; }
		set {
			timeToTime = value;
			ResetTime();
		}
	}
	
	public bool Active
	{
		get { return active; }
		set
		{
			bool oldValue = active;
			active = value;
			
			// Only an off-to-on change sets nextTime. In scaled mode remainingTime is not touched,
			// so a paused timer resumes where it stopped.
			if(active && ! oldValue)
			{
				nextTime = UnityEngine.Time.realtimeSinceStartup + timeToTime;
			}
			
			if(UpdatingMono != null)
			{
				UpdatingMono.enabled = active;
			}
		}
	}
	
	public MonoBehaviour UpdatingMono
	{
		get{ return mono; }
		set
		{
			mono = value;
			mono.enabled = Active;
		}
	}
	
	public bool AutoOff
	{
		get { return autoOff; }
		set { autoOff = value; }
	}
	
	public bool RealTime
	{
		get { return realTime; }
		set {realTime = value;}
	}
	
	public void Update(float tpf)
	{
		if(!Active)
		{
			return;
		}
		
		if(RealTime)
		{
			remainingTime = nextTime - UnityEngine.Time.realtimeSinceStartup;
		}
		else
		{
			remainingTime -= tpf;
		}
		
		// Fires at most one event per call. With period 2, remaining 0.1 and tpf 0.3, remaining
		// goes to -0.2 and then to 1.8.
		if(remainingTime <= 0)
		{
			if(RealTime)
			{
				nextTime += timeToTime;
				remainingTime += timeToTime;
			}
			else
			{
				remainingTime += timeToTime;
			}
				
			// Turning off before the event lets a handler set Active back to true to restart the
			// timer.
			if(AutoOff)
			{
				Active = false;
			}
			if(TimeIsUpEvent != null)
			{
				TimeIsUpEvent();
			}
		}
	}
	
	public void ResetTime()
	{
		
		if(RealTime)
		{
			nextTime = UnityEngine.Time.realtimeSinceStartup + timeToTime;
			remainingTime = timeToTime;
		}
		else
		{
			remainingTime = timeToTime;
		}
	}
	
	/// <summary>
	/// Changes the period while keeping the timer's place in the current cycle.
	/// </summary>
	public void RemapTime(float newTime)
	{
		
		if(RealTime)
		{
			// This is the start of the current cycle. With period 10 starting at 100, now 107 and
			// newTime 5, nextTime 105 is already past, so it moves to 110 and 3 seconds remain.
			float substractedTime = nextTime - timeToTime;
			
			timeToTime = newTime;
			nextTime = substractedTime + timeToTime;
			
			// if nextTime is low and timeToTime is too low, nextTime will be in past and Update method will immediately send TimeIsUp event
			// that's why we need to check if nextTime is in past
			while(timeToTime > 0 && nextTime <= UnityEngine.Time.realtimeSinceStartup)
			{
				nextTime += timeToTime;
			}
			
			remainingTime = nextTime - UnityEngine.Time.realtimeSinceStartup;
		}
		else
		{
			float divident;
			
			
			if(Time != 0)
			{
				divident = Time;
			}
			else
			{
				divident = 1;
				Debug.LogWarning("Beware: Time was ZERO!");
			}
			
			
			// Keeps the same share of the cycle: 4 of 10 seconds left, remapped to 5, leaves 2.
			float newRemainingTime = remainingTime * (newTime / divident);
			timeToTime = newTime;
			
			remainingTime = newRemainingTime;
		}
	}
}

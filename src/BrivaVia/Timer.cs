/*
 * Holds every TimerAction in a dictionary keyed by name and saves the list of names under
 * "Timer.TimerActionNames". Each action saves its own fields under "Timer.TimerAction." plus its
 * name, and Load uses those keys to rebuild it. Setup is lazy: Start or the first call to any
 * method that calls Initialize loads the actions and starts the loop, so callers need not wait for
 * Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Edelweiss.Coroutine;

namespace BrivaVia {
/// <summary>
/// 	 Keeps named timer actions, saves them and checks them every second.
/// </summary>
public class Timer : MonoBehaviour 
{
    Dictionary<string, TimerAction> actions;

	bool initialized;

    void Initialize() 
	{
		// Load runs before the loop starts, so the loop never sees a null dictionary.
		if (!initialized)
		{
			Load();
			this.StartSafeCoroutine(TimerCoroutine());
			initialized = true;
		}
	}
	
	void Start ()
	{
		Initialize();
	}

    /// <summary>
    /// A name that already exists returns the existing action and ignores the new span.
    /// </summary>
    public TimerAction RegisterTimer(string name, TimerSpan span) 
	{
		Initialize();
        if (ExistsTimer(name))
        {
            Debug.LogWarning("Timer '" + name + "' already exists.");
            return GetTimer(name);
        }
        TimerAction action = TimerAction.CreateAndSave(name, span);
        actions.Add(name, action);
        Save();
        return action;
    }
    
	public void UnregisterTimer(string name) 
	{
		Initialize();
        actions.Remove(name);
        Save();
    }

    /// <summary>
    /// Throws for an unknown name, as the dictionary indexer does, so check with ExistsTimer first.
    /// </summary>
    public TimerAction GetTimer(string name) 
	{
		Initialize();
        return actions[name];
    }

    public bool ExistsTimer(string name) 
	{
		Initialize();
        return actions.ContainsKey(name);
    }

    public void StopTimer(TimerAction timer) 
	{
        timer.StopCountDown();
    }

    public void StartTimer(TimerAction timer) 
	{
        timer.StartCountDown();
    }

    public bool IsTimerRunning(TimerAction timer) 
	{
        return timer.IsRunning;
    }

    IEnumerator TimerCoroutine() 
	{
        while (true) 
        {
            yield return new WaitForSeconds(1);
            // A copy, so a handler may register or unregister timers.
            foreach (TimerAction action in new List<TimerAction>(actions.Values)) 
            {
                action.CheckReadiness();
            }
        }
    }

    /// <summary>
    /// Only the names are written here; each action saves its own span, due time and running flag.
    /// </summary>
    void Save() 
	{
        List<string> actionNames = new List<string>(actions.Keys);
        Lantelin.Saver.Lantelin.Save(actionNames, "Timer.TimerActionNames");
    }

 
    void Load() 
	{
        actions = new Dictionary<string, TimerAction>();
        if (Lantelin.Saver.Lantelin.Exists("Timer.TimerActionNames")) 
        {
            List<string> actionNames = Lantelin.Saver.Lantelin.LoadList<string>("Timer.TimerActionNames");
            foreach (string actionName in actionNames) 
            {
                actions.Add(actionName, TimerAction.Load("Timer.TimerAction." + actionName));
            }
        }
    }
}
}

/*
 * One named, repeating countdown whose state is written to storage after each change.
 * StartCountDown sets the due time one span from now. CheckReadiness, called by its owner, reports
 * how many spans have passed, including any missed while the app was closed, and then moves the
 * due time past now. Load rebuilds an action from the keys Save writes.
 */
using System;
using UnityEngine;

namespace BrivaVia {
public class TimerAction
{
    public string Name { get; private set; }
    TimerSpan span;
    /// <summary>
    /// Set by the Span setter from span. All due-time arithmetic uses this value.
    /// </summary>
    TimeSpan actionTimeSpan;
    DateTime nextActionDateTime;
    bool isRunning;

    TimerSpan Span
    {
        get
        {
            return span;
        }
        set
        {
            span = value;
            actionTimeSpan = new TimeSpan(span.days, span.hours, span.minutes, span.seconds);
        }
    }

    public bool IsRunning
    {
        get
        {
            return isRunning;
        }
        
        private set
        {
            // Saves only on a real change, avoiding a write on repeated Stop calls.
            if (isRunning != value)
            {
                isRunning = value;
                Save();
            }
        }
    }

    /// <summary>
    /// Private, so actions come only from CreateAndSave or Load.
    /// </summary>
    private TimerAction() { }

    public event Action<int> ActionReady;

    static TimerAction Create(string name, TimerSpan span)
    {
        return new TimerAction() { Name = name, Span = span };
    }

    public static TimerAction CreateAndSave(string name, TimerSpan span)
    {
        TimerAction action = TimerAction.Create(name, span);
        action.Save();
        return action;
    }
    
    /// <summary>
    /// With a 10-second span due at T and now T+25s, 25/10 = 2.5 floors to 2. The event gets 3, and
    /// the due time moves three spans to T+30s, which is after now. A stopped action does nothing.
    /// </summary>
    public void CheckReadiness() 
    {
        if (isRunning && IsActionReady()) 
        {
            //count actions
            TimeSpan timeElapsed = DateTime.Now.Subtract(nextActionDateTime);
            float actionsCountF = (float)(timeElapsed.TotalSeconds / actionTimeSpan.TotalSeconds);
            int actionsCount = Mathf.FloorToInt(actionsCountF);
            
            //send event
            if (ActionReady != null) 
            {
                ActionReady(actionsCount + 1);
            }
            
            //add nextActionDateTime
            for (int i=0; i < actionsCount + 1; ++i) 
            {
                nextActionDateTime = nextActionDateTime.Add(actionTimeSpan);
            }
            Save();
        }
    }

    /// <summary>
    /// Now equal to the due time counts as ready; only a strictly earlier now returns false.
    /// </summary>
    bool IsActionReady()
    {
        return DateTime.Compare(System.DateTime.Now, nextActionDateTime) < 0 ? false : true;
    }
    
    /// <summary>
    /// Fractions are cut off, so 9.7 seconds left returns 9. The running flag is not checked.
    /// </summary>
    public int GetRemainingSecondsToAction() 
    {
        if (IsActionReady())
        {
            return 0;
        }
        else
        {
            return (int) (nextActionDateTime.Subtract(System.DateTime.Now)).TotalSeconds;
        }
    }
    
    /// <summary>
    /// Sets the field and saves directly because the IsRunning setter saves only on a change. A
    /// restart while already running must still store the new due time.
    /// </summary>
    public void StartCountDown() 
    {
        nextActionDateTime = DateTime.Now.Add(actionTimeSpan);
        isRunning = true;
        Save();
    }

    /// <summary>
    /// The due time is kept; the next StartCountDown replaces it.
    /// </summary>
    public void StopCountDown() 
    {
        IsRunning = false;
    }

    /// <summary>
    /// Keys are "Timer.TimerAction." + Name plus a suffix, the same prefix BrivaVia.Timer passes to
    /// Load. ToBinary lets DateTime.FromBinary restore the due time together with its kind.
    /// </summary>
    void Save() {
        string keyPrefix = "Timer.TimerAction." + Name;
        Lantelin.Saver.Lantelin.Save(Name, keyPrefix + ".name");
        Lantelin.Saver.Lantelin.Save(Span.days, keyPrefix + ".span.days");
        Lantelin.Saver.Lantelin.Save(Span.hours, keyPrefix + ".span.hours");
        Lantelin.Saver.Lantelin.Save(Span.minutes, keyPrefix + ".span.minutes");
        Lantelin.Saver.Lantelin.Save(Span.seconds, keyPrefix + ".span.seconds");
        Lantelin.Saver.Lantelin.Save(nextActionDateTime.ToBinary(), keyPrefix + ".nextActionDateTime");
        Lantelin.Saver.Lantelin.Save(IsRunning, keyPrefix + ".isRunning");
    }

    /// <summary>
    /// A missing span key leaves that part at 0, not TimerSpan's default of ten seconds. A missing
    /// due time stays DateTime.MinValue, and a missing flag leaves the action stopped. Fields are
    /// set without calling Save, so loading writes nothing back.
    /// </summary>
    public static TimerAction Load(string timerTag) {
        string timerName = timerTag + ".name";
        string name = string.Empty;
        if (Lantelin.Saver.Lantelin.Exists(timerName))
        {
            name = Lantelin.Saver.Lantelin.Load<string>(timerName);
        }

        int days = 0;
        string spanDays = timerTag + ".span.days";
        if(Lantelin.Saver.Lantelin.Exists(spanDays))
        {
            days = Lantelin.Saver.Lantelin.Load<int>(spanDays);
        }
        
        int hours = 0;
        string spanHours = timerTag + ".span.hours";
        if(Lantelin.Saver.Lantelin.Exists(spanHours))
        {
            hours = Lantelin.Saver.Lantelin.Load<int>(spanHours);
        }
        
        int minutes = 0;
        string spanMinutes = timerTag + ".span.minutes";
        if(Lantelin.Saver.Lantelin.Exists(spanMinutes))
        {
            minutes = Lantelin.Saver.Lantelin.Load<int>(spanMinutes);
        }
        
        int seconds = 0;
        string spanSeconds = timerTag + ".span.seconds";
        if(Lantelin.Saver.Lantelin.Exists(spanSeconds))
        {
            seconds = Lantelin.Saver.Lantelin.Load<int>(spanSeconds);
        }
        
        
        TimerSpan timerSpan = new TimerSpan();
        timerSpan.days = days;
        timerSpan.hours = hours;
        timerSpan.minutes = minutes;
        timerSpan.seconds = seconds;

        TimerAction action = TimerAction.Create(name, timerSpan);

        string nextActionKey = timerTag + ".nextActionDateTime";
        if(Lantelin.Saver.Lantelin.Exists(nextActionKey))
        {
            action.nextActionDateTime = DateTime.FromBinary(Lantelin.Saver.Lantelin.Load<long>(nextActionKey));
        }
        
        string isRunningKey = timerTag + ".isRunning";
        if(Lantelin.Saver.Lantelin.Exists(isRunningKey))
        {
            action.isRunning = Lantelin.Saver.Lantelin.Load<bool>(isRunningKey);
        }
        
        return action;
    }
}

}

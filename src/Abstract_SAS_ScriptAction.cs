using UnityEngine;
using System;

/// <summary>
/// Base of the scripted actions: Launch runs OnLaunch, and the action calls Done when it has
/// finished, which launches nextAction. OnUpdate gets the game time of each frame while the
/// component is enabled.
/// </summary>
public abstract class Abstract_SAS_ScriptAction : MonoBehaviour, I_SAS_ScriptAction
{
    public event Action<I_SAS_ScriptAction> OnDone;
    public event Action<I_SAS_ScriptAction> OnLaunched;
    public event Action<I_SAS_ScriptAction> OnStopped;

    /// <summary>
    /// Launched when this action is done, so a chain set up in a scene goes on.
    /// </summary>
    public Abstract_SAS_ScriptAction nextAction;

    void Awake()
    {
        OnInit();
    }

    void Update()
    {
        OnUpdate(Services.GameTime.tpf);
    }

    public void Launch()
    {
        if (OnLaunched != null)
        {
            OnLaunched(this);
        }
        OnLaunch();
    }

    public void Stop()
    {
        OnStop();
        if (OnStopped != null)
        {
            OnStopped(this);
        }
    }

    protected void Done()
    {
        if (OnDone != null)
        {
            OnDone(this);
        }
        if (nextAction != null)
        {
            nextAction.Launch();
        }
    }

    protected virtual void OnInit()
    {
    }

    protected virtual void OnUpdate(float tpf)
    {
    }

    protected virtual void OnStop()
    {
    }

    protected abstract void OnLaunch();
}

/// <summary>
/// Base of the triggers that launch one scripted action.
/// </summary>
public abstract class Abstract_SAS_Trigger : MonoBehaviour
{
    public Abstract_SAS_ScriptAction action;

    protected void TriggerAction()
    {
        if (action != null)
        {
            action.Launch();
        }
    }
}

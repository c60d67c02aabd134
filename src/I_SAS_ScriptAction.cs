/*
 * A launchable, stoppable action whose OnLaunched, OnStopped and OnDone events pass the action
 * itself.
 */
using System;

public interface I_SAS_ScriptAction
{
    event System.Action<I_SAS_ScriptAction> OnDone;
    event System.Action<I_SAS_ScriptAction> OnLaunched;
    event System.Action<I_SAS_ScriptAction> OnStopped;

    void Launch();
    void Stop();
}

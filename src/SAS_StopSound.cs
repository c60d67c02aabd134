/*
 * Finishes immediately on launch and does nothing else.
 */
using UnityEngine;

public class SAS_StopSound : Abstract_SAS_ScriptAction {

	protected override void OnLaunch ()
	{
		Done();
	}
}

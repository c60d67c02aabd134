/*
 * Finishes immediately on launch and does nothing else.
 */
using UnityEngine;

public class SAS_dfControl_Visible : Abstract_SAS_ScriptAction {

	protected override void OnLaunch () {
		Done();
	}
}

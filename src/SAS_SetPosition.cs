/*
 * Moves this object to targetPosition's world position, then finishes immediately.
 */
using UnityEngine;

public class SAS_SetPosition : Abstract_SAS_ScriptAction {
	public Transform targetPosition;

	protected override void OnLaunch ()
	{
		transform.position = targetPosition.position;
		Done();
	}
}

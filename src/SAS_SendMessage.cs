/*
 * Sends methodName to target, or to its own object when target is unset, then calls Done.
 */
using UnityEngine;

public class SAS_SendMessage : Abstract_SAS_ScriptAction {
	public GameObject target;
	public string methodName;

	protected override void OnLaunch ()
	{
		if(target==null){
			target = gameObject;
		}

		if(!string.IsNullOrEmpty(methodName)){
			target.SendMessage(methodName);
		}

		Done();
	}
}

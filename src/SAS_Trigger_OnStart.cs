/*
 * Fires the trigger action once, in Start.
 */
using UnityEngine;

public class SAS_Trigger_OnStart : Abstract_SAS_Trigger {

	void Start(){
		TriggerAction();
	}
}

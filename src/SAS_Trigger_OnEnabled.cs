/*
 * Fires the trigger action on enable and, optionally, on disable, as the two flags select.
 */
using UnityEngine;

public class SAS_Trigger_OnEnabled : Abstract_SAS_Trigger {

    public bool onEnabled = true;
	public bool onDisabled = false;

	void OnEnable(){
        if(onEnabled){
		    TriggerAction();
        }
	}
	
	void OnDisable(){
		if(onDisabled){
			TriggerAction();
		}
	}
}

/*
 * Fires its trigger action when the NGUI message that matches the chosen Trigger arrives while the
 * component is enabled. The bool on hover and press messages selects between the over/out and
 * press/release cases.
 */
using UnityEngine;

public class SAS_Trigger_NGUI_Interaction : Abstract_SAS_Trigger {

	public enum Trigger {OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick};
	public Trigger trigger;

	void OnHover(bool isOver){
		if(enabled){
			if( (isOver && trigger == Trigger.OnMouseOver) ||
				(!isOver && trigger == Trigger.OnMouseOut) ){
					TriggerAction();
			}
		}
	}

	void OnPress(bool isPressed){
		if(enabled){
			if( (isPressed && trigger == Trigger.OnPress) ||
				(!isPressed && trigger == Trigger.OnRelease) ){
					TriggerAction();
			}
		}
	}

	void OnClick(){
		if(enabled){
			if(trigger == Trigger.OnClick){
				TriggerAction();
			}
		}
	}
	
	void OnDoubleClick(){
		if(enabled){
			if(trigger == Trigger.OnDoubleClick){
				TriggerAction();
			}
		}
	}
}

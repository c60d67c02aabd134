/*
 * Launches script actions from NGUI OnClick and OnHover messages. A click sets RecentlyTapped for
 * half a second, and hover actions are suppressed during that window. The hover check waits one
 * frame, so a click in the same frame can set the flag first.
 */
using UnityEngine;
using System.Collections;

public class SAS_Trigger_NGUI_Button : MonoBehaviour {

    public string onClickSoundName = string.Empty;
    public string onHoverSoundName = string.Empty;
    public Abstract_SAS_ScriptAction onClickAction;
    public Abstract_SAS_ScriptAction onHoverAction;

    bool recentlyTapped = false;
    private bool RecentlyTapped{
        get{
            return recentlyTapped;
        }
        set{
            recentlyTapped = value;
            if(recentlyTapped){
                // A coroutine cannot start on an inactive object, so the flag is cleared at once
                // instead.
                if(this.gameObject.activeInHierarchy){
                    StartCoroutine(ResetRecentlyTapped());
                } else {
                    recentlyTapped = false;
                }
            } 
        }
    }

    IEnumerator ResetRecentlyTapped(){
        yield return new WaitForSeconds(0.5f);
        RecentlyTapped = false;
    }

    void OnHover(bool isOver){
        StartCoroutine(OnHoverCoroutine(isOver));
    }

    IEnumerator OnHoverCoroutine(bool isOver){
        yield return null;
        if(enabled && isOver && !RecentlyTapped && onHoverAction!=null){
            onHoverAction.Launch();
        }
    }

    void OnClick(){
        if(enabled){
            RecentlyTapped = true;
            if(onClickAction!=null){                
                onClickAction.Launch();
            }
        }
    }
}

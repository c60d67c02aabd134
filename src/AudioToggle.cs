/*
 * Passes a toggle's boolean straight to the shared audio singleton's mute switch.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioToggle : MonoBehaviour
{
    public void Toggle(bool muted)
    {
        AudioMaster.Instance.ToggleAudioMute(muted);
    }
}

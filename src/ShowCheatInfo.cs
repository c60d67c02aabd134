/*
 * Hides the cheat label at Start and toggles it on each KeyPhraseTyped message.
 */
using UnityEngine;

public class ShowCheatInfo : MonoBehaviour 
{
    public GameObject cheatLabelGameObject;

    bool infoShown = false;

	void Start()
    {
        ShowInfo(false);
	}

    void KeyPhraseTyped()
    {
        ShowInfo(!infoShown);
    }

    void ShowInfo(bool show)
    {
        cheatLabelGameObject.SetActive(show);
        infoShown = show;
    }
}

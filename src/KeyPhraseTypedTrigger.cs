/*
 * Watches keyboard input for a phrase and sends a KeyPhraseTyped message to every component on
 * this GameObject when the whole phrase has been typed in order. The phrase is either keyPhrase
 * itself or a value looked up in the Misc data under that key. Each key press is matched against
 * the next expected character.
 */
using UnityEngine;

public class KeyPhraseTypedTrigger : MonoBehaviour
{
    public string keyPhrase = "xxx";
    private string finalKeyPhrase = "xxxml";

    public bool loadFromXML = true;

    private int keyPhraseAlreadyTypedIndex = 0;

    void Start()
    {
        if (loadFromXML)
        {
            // With loadFromXML, keyPhrase is the lookup key, not the phrase itself.
            finalKeyPhrase = DataProvider.Misc.GetValue(keyPhrase);
        }
        else
        {
            finalKeyPhrase = keyPhrase;
        }
    }

	void Update () 
    {
        if (Input.anyKeyDown)
        {
            string nextKey = GetNextKey();
            // Each character of the phrase is used as an Input key name.
            if (Input.GetKeyDown(nextKey))
            {
                keyPhraseAlreadyTypedIndex++;
            }
            else
            {
                // A wrong key restarts the match without testing whether it begins the phrase
                // again. For phrase "abc", typing "aabc" therefore fails: the second a resets, and
                // then b does not match a.
                keyPhraseAlreadyTypedIndex = 0;
            }

            if (keyPhraseAlreadyTypedIndex == finalKeyPhrase.Length)
            {
                keyPhraseAlreadyTypedIndex = 0;
                // AbstractCheat and ShowCheatInfo components on the same object toggle themselves
                // in response.
                SendMessage("KeyPhraseTyped", finalKeyPhrase, SendMessageOptions.DontRequireReceiver);
            }
        }
	}

    string GetNextKey()
    {
        return finalKeyPhrase[keyPhraseAlreadyTypedIndex].ToString();
    }
}

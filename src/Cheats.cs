/*
 * Base for cheat components. Each stays disabled until a KeyPhraseTyped message toggles it on.
 * While enabled, pressing its key string runs ExecuteCheat. RefreshLocalizationCheat reloads the
 * language file through Languages.Instance.
 */
using UnityEngine;

public abstract class AbstractCheat : MonoBehaviour
{
    public string key = "f1";

	void Start()
    {
        enabled = false;
    }

    void KeyPhraseTyped()
    {
        enabled = !enabled;
    }

    void Update()
    {
        if (Input.GetKeyDown(key))
        {
            ExecuteCheat();
        }
    }

    protected abstract void ExecuteCheat();
}

public class RefreshLocalizationCheat : AbstractCheat
{
    protected override void ExecuteCheat()
    {
        Languages.Instance.RefreshLocalization();
    }
}

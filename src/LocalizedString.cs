using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Localizes the sibling Text with key when enabled. It re-localizes on LocalizationChanged while
/// enabled.
/// </summary>
public class LocalizedString : MonoBehaviour
{
    /// <summary>
    /// Localization file key
    /// </summary>
    public string key;

    void OnEnable()
    {
        label = GetComponent<Text>();
        Localize();

        if (NotificationCenter.DefaultCenter != null)
        {
            NotificationCenter.DefaultCenter.AddObserver(this.gameObject, "LocalizationChanged");
        }
    }

    void OnDisable()
    {
        if (NotificationCenter.DefaultCenter != null)
        {
            NotificationCenter.DefaultCenter.RemoveObserver(this.gameObject, "LocalizationChanged");
        }
    }

    void Localize()
    {
        if(label != null)
        {
            // Scale and offset are applied again on every enable and refresh, each time from the
            // label's own scale and position, so they do not accumulate.
            if(baseScale == null)
            {
                baseScale = label.transform.localScale;
                basePosition = label.transform.localPosition;
            }
            label.transform.localScale = baseScale.Value;
            label.transform.localPosition = basePosition.Value;
            Languages.Instance.SimpleLocalization(label, key);
        }
        else
        {
            Debug.LogWarning("No text component to assign localized Text!");
        }
    }

    void LocalizationChanged(NotificationCenter.Notification n)
    {
        Localize();
    }

    Text label;
    Vector3? baseScale, basePosition;
}

/*
 * A scene-wide localization service. Awake loads Languages.xml from the Resources/Localization
 * folder through XMLSerializer into a LanguageDataPool. Lookups return items or fallback strings.
 * ApplyProperties and ApplyText push an item's scale, offset, visibility and text onto a UI Text.
 * RefreshLocalization reloads the file and posts a LocalizationChanged notification so that
 * listeners can redo their labels.
 */
using UnityEngine.UI;
using UnityEngine;

public class Languages : MonoBehaviour
{
    private static Languages instance = null;
    /// <summary>
    /// Finds the scene's Languages, or creates a GameObject with one. In either case the object is
    /// kept across scene loads.
    /// </summary>
    public static Languages Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType(typeof(Languages)) as Languages;
                if (instance == null)
                {
                   if (Application.isEditor && !Application.isPlaying)
                    {
                        Debug.LogError("Could not locate a " + typeof(Languages) + " object. You have to have exactly one " + typeof(Languages) + " in the scene.");
                    }

                    // AddComponent on an active new GameObject runs Awake at once, so the file is
                    // already loaded when Instance returns.
                    instance = new GameObject("Languages").AddComponent(typeof(Languages)) as Languages;
                }

                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }

    void Awake()
    {
        filePath = Application.dataPath+"/Resources/Localization/";
        fileName = "Languages.xml";
        
        serializer = new XMLSerializer(filePath, fileName);

        // No notification at startup, because nothing has been localized yet.
        RefreshLocalization(false);
    }

    public void RefreshLocalization(bool broadcastChange = true)
    {
        dataPool = null;
        // If the file fails to load, dataPool is null and later lookups through GetLocalizedItem
        // find nothing.
        dataPool = serializer.LoadXML();

        if(dataPool == null)
        {
            Debug.Log("Language file could not be found at "+filePath+fileName+"!");
        }

        if (broadcastChange)
        {
            // Posted even if loading failed, so listeners then redo their labels with the fallback
            // text.
            NotificationCenter.DefaultCenter.PostNotification(gameObject, "LocalizationChanged");
        }

        if (dataPool != null)
        {
            Debug.Log("Languages - overall word count: " + dataPool.GetWordCount());
        }
    }

    XMLSerializer serializer;
    LanguageDataPool dataPool;

    string filePath;
    string fileName;

    public LanguageDataPool.Item GetLocalizedItem(string key)
    {
        return dataPool != null ? dataPool.GetLocalizedItem(key) : null;
    }

    public string GetLocalizedValue(string key)
    {
        var item = GetLocalizedItem(key);
        // The fallback includes the key to show which entry is missing.
        return item != null ? item.value : "Localization not found. Key: "+key;
    }

    public string GetLocalizedValue(LanguageDataPool.Item item)
    {
        return item != null ? item.value : "Localization not found.";
    }

    public void ApplyProperties(Text label, string key)
    {
        ApplyProperties(label, GetLocalizedItem(key));
    }

    /// <summary>
    /// Scale is computed as follows. The base is baseFontSize, or the label's current x scale if
    /// that is unset. Y scale = base × item fontSizeMult × global fontSizeMult, and X scale = Y
    /// scale × item xScale × global xScale, with unset factors counted as 1. For example, base 1,
    /// item multiplier 1.2, global 0.5 and xScale 2 give Y 0.6 and X 1.2.
    /// </summary>
    public void ApplyProperties(Text label, LanguageDataPool.Item item)
    {
        if (item != null)
        {
            // A hidden item still gets its scale and offset applied, but only the Text is switched
            // off.
            label.enabled = !item.hidden;

            //font size and offset
            float baseFontSizeX = item.baseFontSize == LanguageDataPool.Item.DEFAULT_ITEM_VALUE ? label.transform.localScale.x : item.baseFontSize;
            float newValueY = baseFontSizeX * (item.fontSizeMult == LanguageDataPool.Item.DEFAULT_ITEM_VALUE ? 1f : item.fontSizeMult);

            newValueY *= dataPool.GlobalSetup.fontSizeMult == LanguageDataPool.Item.DEFAULT_ITEM_VALUE ? 1f : dataPool.GlobalSetup.fontSizeMult;
            float newValueX = newValueY;

            newValueX *= item.xScale == LanguageDataPool.Item.DEFAULT_ITEM_VALUE ? 1f : item.xScale;
            newValueX *= dataPool.GlobalSetup.xScale == LanguageDataPool.Item.DEFAULT_ITEM_VALUE ? 1f : dataPool.GlobalSetup.xScale;

            label.transform.localScale = new Vector3(newValueX, newValueY, 1f);

            // Offsets are added to the current position, so each call shifts the label again.
            Vector3 newL = label.transform.localPosition;

            newL.x += item.xOffset;
            newL.y += item.yOffset;
            newL.z += item.zOffset;

            label.transform.localPosition = newL;
        }
    }

    public void ApplyText(Text label, LanguageDataPool.Item item)
    {
        if (item != null)
        {
            label.text = item.value;
        }
        else
        {
            label.text = "Localization not found.";
        }
    }

    /// <summary>
    /// With a missing key, properties are left untouched and only the fallback text is set.
    /// </summary>
    public void SimpleLocalization(Text label, string key)
    {
        var item = GetLocalizedItem(key);

        ApplyProperties(label, item);
        ApplyText(label, item);
    }
}

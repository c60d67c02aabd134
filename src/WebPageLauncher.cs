/*
 * Opens a web page, either on request or when the application quits. The URL comes from the field
 * or, at Start, from the Misc data under miscURLKey.
 */
using UnityEngine;

public class WebPageLauncher : MonoBehaviour
{
    public bool loadURLFromMisc = false;
    public string URL = "www.BrivaVia.com";
    public string miscURLKey = "quitURL";

    public bool launchOnQuit = true;

    void Start()
    {
        if (loadURLFromMisc)
        {
            URL = DataProvider.Misc.GetValue(miscURLKey);
        }
    }

    void CheckURL()
    {
        if (!URL.StartsWith("http://") && !URL.StartsWith("https://"))
        {
            URL = "http://" + URL;
        }
    }

    public void LaunchWebPage()
    {
        CheckURL();
        Application.OpenURL(URL);
    }

    /// <summary>
    /// With launchOnQuit set, every quit opens the page.
    /// </summary>
    void OnApplicationQuit()
    {
        if (launchOnQuit)
        {
            LaunchWebPage();
        }
    }
}

/*
 * Hides the sale banner, then waits frame by frame until the server's custom data finishes
 * loading. It shows the banner only if that data is ready and its first custom flag is set.
 */
using System.Collections;
using UnityEngine;
using static BrivaVia.Lantelin;

public class SaleBanner : MonoBehaviour
{
    public GameObject bannerGO;

	private IEnumerator Start ()
    {
	    HideBanner();

        while (Social.Server.CustomData.LoadingCustomData)
        {
            yield return 0;
        }

        if (Social.Server.CustomData.IsReady && Social.Server.CustomData.Data.custom_bools[0])
        {
            ShowBanner();
        }
    }

    private void ShowBanner()
    {
        bannerGO.SetActive(true);
    }

    private void HideBanner()
    {
        bannerGO.SetActive(false);
    }
}

/*
 * Shows the starter pack offer's remaining time, updated once a second while the offer is on.
 */
using static BrivaVia.Lantelin;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StarterPackCountdown : MonoBehaviour
{
    public StarterPackPanel starterPackPanel;
    public Text timeLabel;
    private Coroutine coroutine;

    public void Refresh()
    {
        // Stops any running countdown first, so repeated Refresh calls never leave two loops
        // writing the label.
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }

        if (starterPackPanel.IsOfferOn())
        {
            coroutine = StartCoroutine(RefreshCoroutine());
        }
    }

    private IEnumerator RefreshCoroutine()
    {
        while (starterPackPanel.IsOfferOn())
        {
            timeLabel.text = Utils.GetFormattedTime_Hours(starterPackPanel.GetOfferRemainingSeconds());
            yield return new WaitForSeconds(1);
        }
    }
}

/*
 * Shows a gems-and-gold reward panel and, on Hide, passes the amounts stored by Show to the
 * callback Show received.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class TreasureInfo : MonoBehaviour
{
    public GameObject panel;
    public GameObject gemsRewardGO;
    public GameObject goldRewardGO;
    public Text gemsRewardAmount;
    public Text goldRewardAmount;
    Action<int, int> OnCompleteAction;
    int gems;
    int gold;

    public void Show(int gemsAmount, int goldAmount, Action<int, int> onCompleteAction)
    {
        this.gems = gemsAmount;
        this.gold = goldAmount;
        this.OnCompleteAction = onCompleteAction;

        gemsRewardAmount.text = string.Empty + gems;
        goldRewardAmount.text = string.Empty + gold;
        // A zero or negative amount hides its row; for example, gems 0 and gold 50 shows only the
        // gold row.
        gemsRewardGO.SetActive(gems > 0);
        goldRewardGO.SetActive(gold > 0);

        panel.SetActive(true);
    }

    public void Hide()
    {
        panel.SetActive(false);

        // With a null callback, or no prior Show, Hide only closes the panel.
        if (OnCompleteAction != null)
        {
            OnCompleteAction(gems, gold);
        }
    }
}

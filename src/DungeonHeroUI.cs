/*
 * Shows the hero's floating info texts and plays stat-change animations. Each Show method switches
 * its text object off, sets the text and switches it back on, so its activation runs again even if
 * it was already visible, then starts a coroutine that hides it after a delay. The stat methods
 * fire the Changed trigger on the matching Animator.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DungeonHeroUI : MonoBehaviour
{
    public GameObject modelInfoTextGO;
    public Text modelInfoText;
    public GameObject hpInfoTextGO;
    public Text hpInfoText;
    public GameObject dmgInfoTextGO;
    public Text dmgInfoText;
    public GameObject goldInfoTextGO;
    public Text goldInfoText;
    public GameObject gemsInfoTextGO;
    public Text gemsInfoText;
    public GameObject hitInfoTextGO;
    public Text hitInfoText;

    public Animator hpStatAnimator;
    public Animator dmgStatAnimator;
    public Animator goldStatAnimator;
    public Animator gemsStatAnimator;

    public void ShowModelInfo(string text)
    {
        modelInfoTextGO.SetActive(false);
        modelInfoText.text = text;
        modelInfoTextGO.SetActive(true);
        StartCoroutine(HideInfo(modelInfoTextGO));
    }

    public void ShowHPInfo(string text)
    {
        hpInfoTextGO.SetActive(false);
        hpInfoText.text = text;
        hpInfoTextGO.SetActive(true);
        StartCoroutine(HideInfo(hpInfoTextGO));
    }

    public void ShowDmgInfo(string text)
    {
        dmgInfoTextGO.SetActive(false);
        dmgInfoText.text = text;
        dmgInfoTextGO.SetActive(true);
        StartCoroutine(HideInfo(dmgInfoTextGO));
    }

    public void ShowGoldInfo(string text)
    {
        goldInfoTextGO.SetActive(false);
        goldInfoText.text = text;
        goldInfoTextGO.SetActive(true);
        StartCoroutine(HideInfo(goldInfoTextGO));
    }

    public void ShowGemsInfo(string text)
    {
        gemsInfoTextGO.SetActive(false);
        gemsInfoText.text = text;
        gemsInfoTextGO.SetActive(true);
        StartCoroutine(HideInfo(gemsInfoTextGO));
    }

    public void ShowHitInfo(string text)
    {
        hitInfoTextGO.SetActive(false);
        hitInfoText.text = text;
        hitInfoTextGO.SetActive(true);
        // Hit texts hide after 0.7 seconds instead of the default 1.5.
        StartCoroutine(HideInfo(hitInfoTextGO, 0.7f));
    }

    /// <summary>
    /// Every pending coroutine hides its object when its own delay ends, including ones started by
    /// earlier Show calls.
    /// </summary>
    IEnumerator HideInfo(GameObject textGO, float delay = 1.5f)
    {
        yield return new WaitForSeconds(delay);

        textGO.SetActive(false);
    }

    public void HPStatChanged()
    {
        // The Animator needs a "Changed" trigger parameter for this call to have any effect.
        hpStatAnimator.SetTrigger("Changed");
    }

    public void DmgStatChanged()
    {
        dmgStatAnimator.SetTrigger("Changed");
    }

    public void GoldStatChanged()
    {
        goldStatAnimator.SetTrigger("Changed");
    }

    public void GemsStatChanged()
    {
        gemsStatAnimator.SetTrigger("Changed");
    }
}

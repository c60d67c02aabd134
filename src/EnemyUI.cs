/*
 * Holds the text, icon and animator references that an enemy's display uses, fires the "Changed"
 * animator triggers and shows short-lived popup texts. Each Show method restarts its popup by
 * switching it off and on, sets the text and starts HideInfo, which hides the popup after a delay.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class EnemyUI : MonoBehaviour {
  public Text hpText;
  public Text dmgText;
  public GameObject stunnedGO;
  public Text stunnedTurnsText;
  public GameObject bossIcon;

  public Animator hpStatAnimator;
  public Animator dmgStatAnimator;
  public Animator stunStatAnimator;

  public void HPStatChanged() {
    hpStatAnimator.SetTrigger("Changed");
  }
  public void DmgStatChanged() {
    dmgStatAnimator.SetTrigger("Changed");
  }
  public void StunStatChanged() {
    stunStatAnimator.SetTrigger("Changed");
  }

  public GameObject hpInfoTextGO;
  public Text hpInfoText;
  public GameObject dmgInfoTextGO;
  public Text dmgInfoText;
  public GameObject hitInfoTextGO;
  public Text hitInfoText;

  public void ShowHPInfo(string text){
    // Switching the object off before on makes it activate anew even while it is still visible.
    hpInfoTextGO.SetActive(false);
    hpInfoText.text = text;
    hpInfoTextGO.SetActive(true);
    StartCoroutine(HideInfo(hpInfoTextGO));
  }

  public void ShowDmgInfo(string text){
    dmgInfoTextGO.SetActive(false);
    dmgInfoText.text = text;
    dmgInfoTextGO.SetActive(true);
    StartCoroutine(HideInfo(dmgInfoTextGO));
  }

  public void ShowHitInfo(string text){
    hitInfoTextGO.SetActive(false);
    hitInfoText.text = text;
    hitInfoTextGO.SetActive(true);
    // Hit popups use a shorter 0.7-second delay than the 1.5-second default.
    StartCoroutine(HideInfo(hitInfoTextGO, 0.7f));
  }

  /// <summary>
  /// A running count of shows for each popup object.
  /// </summary>
  Dictionary<GameObject, int> shows = new Dictionary<GameObject, int>();

  /// <summary>
  /// Each call starts its own timer, and only the timer of the latest show hides the text.
  /// </summary>
  IEnumerator HideInfo(GameObject textGO, float delay = 1.5f) {
    // For example, two shows half a second apart get numbers 1 and 2. When the first timer ends
    // the count is already 2, so the text stays until the second timer hides it.
    int show = shows[textGO] = (shows.ContainsKey(textGO) ? shows[textGO] : 0) + 1;
    yield return new WaitForSeconds(delay);
    if(shows[textGO] == show) textGO.SetActive(false);
  }
}

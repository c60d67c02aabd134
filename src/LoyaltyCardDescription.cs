/*
 * Fills a purchase panel for one card option from parallel per-option arrays, shows it, and
 * reports a buy tap with that option. Show stores the callback and option that BuyTapped later
 * uses.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class LoyaltyCardDescription : MonoBehaviour
{
	public GameObject panel;
	public Text titleText;
	public Text descriptionText;
	public Text nowGemsAmount;
	public Text futureGemsAmount;
	public Text totalGemsAmount;
	public Text futureDaysText;
	public Text dollarPriceText;

	/// <summary>
	/// These four arrays share the cardOption index, so each needs an entry for every option Show
	/// receives.
	/// </summary>
	public string[] titleTexts;
	public string[] descriptionTexts;
	public int[] futureGemsAmounts;
	public int[] futureDays;

	private int cardOption;
	private Action<int> OnBuyTapped;
	
	public void Show (int cardOption, string dollarPrice, int initGems, Action<int> OnBuyTapped)
	{
		this.OnBuyTapped = OnBuyTapped;
		this.cardOption = cardOption;
		titleText.text = titleTexts [cardOption];
		descriptionText.text = descriptionTexts [cardOption];
		nowGemsAmount.text = BrivaVia.Lantelin.Utils.GetFormatedAmount (initGems);
		futureGemsAmount.text = BrivaVia.Lantelin.Utils.GetFormatedAmount (futureGemsAmounts [cardOption]);
		futureDaysText.text = "+" + BrivaVia.Lantelin.Utils.GetFormatedAmount (futureDays [cardOption]) + "x";
		// Initial gems plus future amount times days, e.g. 100 + 5 × 30 = 250.
		int totalAmount = initGems + futureDays [cardOption] * futureGemsAmounts [cardOption];
		totalGemsAmount.text = BrivaVia.Lantelin.Utils.GetFormatedAmount (totalAmount);
		dollarPriceText.text = dollarPrice;
		panel.SetActive (true);
	}

	public void Hide ()
	{
		panel.SetActive (false);
	}

	public void BuyTapped ()
	{
		// Before any Show the callback is unset, so a tap does nothing.
		if (OnBuyTapped != null) {
			OnBuyTapped (cardOption);
		}
	}
}

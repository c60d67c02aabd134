/*
 * Holds a bought pool of gems that the player draws from once per game day, with each draw being
 * the remaining pool split evenly over the days left. Buying a card adds gems and days. A claim
 * moves one day's share into the gem currency, uses up a day and blocks further claims until a new
 * game day clears the flag. State is saved under four keys after each change, loaded once, and
 * shown on the panel by Refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using static BrivaVia.Lantelin;

public class LoyaltyPanel : MonoBehaviour
{
	public GameObject panel;

	public Text gemPoolText;
	public Text gemsTakenText;
	public Text claimGemsText;

	public Button claimButton;

	public GameObject loyaltyRewardButton;

	private ObscuredInt gemPoolAmount = 0;
	private ObscuredInt gemsTakenAmount = 0;
	private ObscuredInt loyaltyDaysLeft;

	private bool loyaltyAlreadyClaimed;

	private bool initialized;

	/// <summary>
	/// Integer division rounds down, e.g. 100 gems over 3 days gives 33, and the remainder builds
	/// up until one day is left, when the whole pool is paid. Max with 1 avoids dividing by zero
	/// once days reach 0.
	/// </summary>
	private int GemsToTake
	{
		get
		{
			return gemPoolAmount / Mathf.Max(loyaltyDaysLeft, 1);
		}
	}

	public bool IsLoyaltyReadyToBeClaimed
	{
		get
		{
			return !loyaltyAlreadyClaimed && GemsToTake > 0;
		}
	}

	/// <summary>
	/// Load must run before any purchase or claim, or it would later overwrite the changed values.
	/// This guard makes it run once, whichever caller comes first.
	/// </summary>
	private void Initialize()
	{
		if (!initialized)
		{
			initialized = true;
			Load();
			Refresh();
		}
	}

	public void Show()
	{
		Initialize();
		Refresh();
		panel.SetActive(true);
	}

	public void Hide()
	{
		panel.SetActive(false);
	}

	private void Start()
	{
		Initialize();
		CheckForNewDay();
	}

	private void CheckForNewDay()
	{
		// Runs only from Start, so the claim flag clears at most once per scene start.
		if (BrivaVia.Lantelin.NextTimeChecker.LoyaltyCard_Hours.IsNextGameDay())
		{
			BrivaVia.Lantelin.NextTimeChecker.LoyaltyCard_Hours.SetCheckAtNow();
			loyaltyAlreadyClaimed = false;
			Save();
			Refresh();
		}
	}

	public void ClaimLoyaltyTapped()
	{
		if (!loyaltyAlreadyClaimed && gemPoolAmount >= GemsToTake)
		{
			int gems = GemsToTake;
			gemPoolAmount -= gems;
			gemsTakenAmount += gems;
			BrivaVia.Lantelin.Currency.Gems.Amount += gems;
			RewardPanel.Instance.ShowGems(gems, "Loyalties");
			// Keeps days from going below zero.
			if (loyaltyDaysLeft > 0)
			{
				loyaltyDaysLeft--;
			}
			loyaltyAlreadyClaimed = true;
			Save();
			Refresh();
			UnityEngine.Analytics.Analytics.CustomEvent("Gems.Source.Merchant.Loyalty", new System.Collections.Generic.Dictionary<string, object> { { "Amount", gems } });
		}
	}

	public void CheatEnableClaim()
	{
		loyaltyAlreadyClaimed = false;
		Refresh();
	}

	public void CheatReset()
	{
		gemPoolAmount = 0;
		gemsTakenAmount = 0;
		loyaltyDaysLeft = 0;
		loyaltyAlreadyClaimed = false;
		Save();
		Refresh();
	}

	private void Refresh()
	{
		gemPoolText.text = BrivaVia.Lantelin.Utils.GetFormatedAmount(gemPoolAmount);
		gemsTakenText.text = BrivaVia.Lantelin.Utils.GetFormatedAmount(gemsTakenAmount);
		claimGemsText.text = BrivaVia.Lantelin.Utils.GetFormatedAmount(GemsToTake);
		claimButton.interactable = !(loyaltyAlreadyClaimed);
		loyaltyRewardButton.SetActive(gemPoolAmount > 0);
	}

	private void Save()
	{
		Saver.Game.Save<int>(gemPoolAmount, "Loyalty.GemPool");
		Saver.Game.Save<int>(gemsTakenAmount, "Loyalty.GemsTaken");
		Saver.Game.Save<int>(loyaltyDaysLeft, "Loyalty.DaysLeft");
		Saver.Game.Save<bool>(loyaltyAlreadyClaimed, "Loyalty.Claimed");
	}

	private void Load()
	{
		if (Saver.Game.Exists("Loyalty.GemPool"))
		{
			gemPoolAmount = Saver.Game.Load<int>("Loyalty.GemPool");
		}
		if (Saver.Game.Exists("Loyalty.GemsTaken"))
		{
			gemsTakenAmount = Saver.Game.Load<int>("Loyalty.GemsTaken");
		}
		if (Saver.Game.Exists("Loyalty.DaysLeft"))
		{
			loyaltyDaysLeft = Saver.Game.Load<int>("Loyalty.DaysLeft");
		}
		if (Saver.Game.Exists("Loyalty.Claimed"))
		{
			loyaltyAlreadyClaimed = Saver.Game.Load<bool>("Loyalty.Claimed");
		}
	}

	public void BuyWeeklyCard()
	{
		BuyLoyaltyCard(700, 7);
	}

	public void BuyMonthlyCard()
	{
		BuyLoyaltyCard(3600, 30);
	}

	public void BuySeasonCard()
	{
		BuyLoyaltyCard(18000, 120);
	}

	public void BuyAnnualCard()
	{
		BuyLoyaltyCard(64800, 360);
	}

	private void BuyLoyaltyCard(int gemsAmount, int days)
	{
		Initialize();
		gemPoolAmount += gemsAmount;
		// Days add up, so a second card spreads both pools over the combined days.
		loyaltyDaysLeft += days;
		Save();
		Refresh();
	}
}

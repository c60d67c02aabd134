/*
 * Tallies gold and gems picked up from each source and reports them as Unity Analytics custom
 * events. Callers add to the five counters, then call SendAnalyticsData, which sends one event per
 * counter above zero, each carrying its total under "Amount", and then zeroes every counter
 * through Clear.
 */
using UnityEngine;
using System.Collections.Generic;

public class DungeonAnalytics : MonoBehaviour
{
	public int GoldCollected_Coin { get; set; }

	public int GemsCollected_Gem { get; set; }

	public int GoldCollected_EnemySweep { get; set; }

	public int GemsCollected_EnemySweep { get; set; }

	public int GoldCollected_GoldTile { get; set; }

	public void Clear()
	{
		GoldCollected_Coin = 0;
		GemsCollected_Gem = 0;
		GoldCollected_EnemySweep = 0;
		GemsCollected_EnemySweep = 0;
		GoldCollected_GoldTile = 0;
	}

	/// <summary>
	/// Counters at zero or below send nothing; for example coin gold at 120 and the rest at 0 sends
	/// only "Gold.Source.Coin" with Amount 120.
	/// </summary>
	public void SendAnalyticsData()
	{
		Dictionary<string,object> data;

		if(GoldCollected_Coin > 0)
		{
			data = new Dictionary<string,object>();
			data.Add("Amount", GoldCollected_Coin);
			UnityEngine.Analytics.Analytics.CustomEvent("Gold.Source.Coin", data);
		}

		if(GemsCollected_Gem > 0)
		{
			data = new Dictionary<string,object>();
			data.Add("Amount", GemsCollected_Gem);
			UnityEngine.Analytics.Analytics.CustomEvent("Gems.Source.Gem", data);
		}

		if(GoldCollected_EnemySweep > 0)
		{
			data = new Dictionary<string,object>();
			data.Add("Amount", GoldCollected_EnemySweep);
			UnityEngine.Analytics.Analytics.CustomEvent("Gold.Source.EnemySweep", data);
		}

		if(GemsCollected_EnemySweep > 0)
		{
			data = new Dictionary<string,object>();
			data.Add("Amount", GemsCollected_EnemySweep);
			UnityEngine.Analytics.Analytics.CustomEvent("Gems.Source.EnemySweep", data);
		}

		if(GoldCollected_GoldTile > 0)
		{
			data = new Dictionary<string,object>();
			data.Add("Amount", GoldCollected_GoldTile);
			UnityEngine.Analytics.Analytics.CustomEvent("Gold.Source.GoldTile", data);
		}

		// Resetting after sending makes the next call report only what was gathered since.
		Clear();
	}
}

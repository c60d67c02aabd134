/*
 * Keeps a running daily and overall float total for this GameObject, loads them on first use and
 * writes both back after every change. Add adds to both totals, and a negative amount lowers them.
 * StatsManager zeroes the totals by broadcasting SM_ResetDaily and SM_ResetOverAll. Keys come from
 * the GameObject's name, so objects with the same name share totals.
 */
using UnityEngine;

/// <summary>
/// 	 Manages float stats.
/// <para>	 </para>
/// <para>	 data key pattern = Stats.(yourGameObjectName).(daily||overall)</para>
/// </summary>

public class Stat_Float : MonoBehaviour
{
	/// <summary>
	/// The saver the stats use: Lantelin.Saver.Lantelin, as StatsManager's summary says.
	/// </summary>
	static BrivaVia.AbstractSaver Lantelin { get { return BrivaVia.Lantelin.Saver.Lantelin; } }

	float value_daily;
	float value_overall;
	
	bool initialized;
	
	public float Daily
	{
		get { Initialize(); return value_daily; }
	}
	
	public float Overall
	{
		get { Initialize(); return value_overall; }
	}
	
	void Initialize()
	{
		if(!initialized)
		{
			initialized = true;
			Load();
		}
	}
	
	public void Add(float amount)
	{
		// Save writes both totals, so loading first stops the untouched total from overwriting its
		// stored value with 0.
		Initialize();
		value_daily += amount;
		value_overall += amount;
		Save();
	}
	
	void SM_ResetDaily()
	{
		Initialize();
		value_daily = 0;
		Save();
	}
	
	void SM_ResetOverAll()
	{
		Initialize();
		value_overall = 0;
		Save();
	}
	
	void Save()
	{
		Lantelin.Save(value_daily, "Stats." + this.gameObject.name + ".daily");
		Lantelin.Save(value_overall, "Stats." + this.gameObject.name + ".overall");
	}
	
	void Load()
	{
		string dailyKey = "Stats." + this.gameObject.name + ".daily";
		// A missing key leaves the total at 0.
		if(Lantelin.Exists(dailyKey))
		{
			value_daily = Lantelin.Load<float>(dailyKey);
		}
		
		string overallKey = "Stats." + this.gameObject.name + ".overall";
		if(Lantelin.Exists(overallKey))
		{
			value_overall = Lantelin.Load<float>(overallKey);
		}
	}
}

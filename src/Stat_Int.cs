/*
 * Keeps a running daily and overall integer total for this GameObject, held as ObscuredInt in
 * memory and saved as plain int. Values load on first use and both are written back after every
 * change. Add adds to both totals. StatsManager zeroes them by broadcasting SM_ResetDaily and
 * SM_ResetOverAll. Keys come from the GameObject's name, so objects with the same name share
 * totals.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 	 Manages Integer stats.
/// <para>	 </para>
/// <para>	 data key pattern = Stats.(yourGameObjectName).(daily||overall)</para>
/// </summary>

public class Stat_Int : MonoBehaviour
{
	/// <summary>
	/// The saver the stats use: Lantelin.Saver.Lantelin, as StatsManager's summary says.
	/// </summary>
	static BrivaVia.AbstractSaver Lantelin { get { return BrivaVia.Lantelin.Saver.Lantelin; } }

	ObscuredInt value_daily		= 0;
	ObscuredInt value_overall	= 0;
	
	bool initialized;
	
	public int Daily
	{
		get { Initialize(); return value_daily; }
	}
	
	public int Overall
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
	
	public void Add(int amount)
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
		// The explicit int type argument converts the ObscuredInt values before they are stored.
		Lantelin.Save<int>(value_daily, "Stats." + this.gameObject.name + ".daily");
		Lantelin.Save<int>(value_overall, "Stats." + this.gameObject.name + ".overall");
	}
	
	void Load()
	{
		string dailyKey = "Stats." + this.gameObject.name + ".daily";
		if(Lantelin.Exists(dailyKey))
		{
			value_daily = Lantelin.Load<int>(dailyKey);
		}
		
		string overallKey = "Stats." + this.gameObject.name + ".overall";
		if(Lantelin.Exists(overallKey))
		{
			value_overall = Lantelin.Load<int>(overallKey);
		}
	}
}

/*
 * Keeps a daily and an overall flag for this GameObject, loads them on first use and writes both
 * back after every change. SetTrue sets both flags. StatsManager clears them by broadcasting
 * SM_ResetDaily and SM_ResetOverAll. Keys come from the GameObject's name, so renaming it moves
 * the stored values, and objects with the same name share them.
 */
using UnityEngine;

/// <summary>
/// 	 Manages bool stats.
/// <para>	 </para>
/// <para>	 data key pattern = Stats.(yourGameObjectName).(daily||overall)</para>
/// </summary>

public class Stat_Bool : MonoBehaviour
{
	/// <summary>
	/// The saver the stats use: Lantelin.Saver.Lantelin, as StatsManager's summary says.
	/// </summary>
	static BrivaVia.AbstractSaver Lantelin { get { return BrivaVia.Lantelin.Saver.Lantelin; } }

	bool value_daily;
	bool value_overall;
	
	bool initialized;
	
	public bool Daily
	{
		get { Initialize(); return value_daily; }
	}
	
	public bool Overall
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
	public void SetTrue()
	{
		// Save writes both flags, so loading first stops the untouched flag from overwriting its
		// stored value with false.
		Initialize();
		value_daily = true;
		value_overall = true;
		Save();
	}
	
	void SM_ResetDaily()
	{
		Initialize();
		value_daily = false;
		Save();
	}
	
	void SM_ResetOverAll()
	{
		Initialize();
		value_overall = false;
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
		// A missing key leaves the flag false.
		if(Lantelin.Exists(dailyKey))
		{
			value_daily = Lantelin.Load<bool>(dailyKey);
		}
		
		string overallKey = "Stats." + this.gameObject.name + ".overall";
		if(Lantelin.Exists(overallKey))
		{
			value_overall = Lantelin.Load<bool>(overallKey);
		}
	}
}

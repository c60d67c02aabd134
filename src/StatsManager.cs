/*
 * Holds inspector references to the game's stats and resets them by broadcasting reset messages.
 * The broadcast reaches this GameObject and its children, so Stat_ components must sit there to be
 * reset; the fields are not used for this. DontRequireReceiver keeps a broadcast with no receiver
 * from logging an error.
 */
using UnityEngine;

/// <summary>
/// Stats manager.
/// 
/// Stats save their data via Lantelin.Saver.Lantelin
/// with key pattern "Stats.objectsName.daily" or "Stats.objectsName.overall"
/// 
/// </summary>

public class StatsManager : MonoBehaviour
{

    public Stat_Int KilledEnemies;
    public Stat_Int LootedGold;
    public Stat_Int LootedGems;
    public Stat_Int KeysFound;
    public Stat_Bool Dungeon5Beaten;
    public Stat_Bool Dungeon15Beaten;
    public Stat_Bool Dungeon30Beaten;
    public Stat_Bool Dungeon50Beaten;
    public Stat_Bool Dungeon100Beaten;
    public Stat_Bool Dungeon150Beaten;

    public Stat_Int TreasuresFound;
    public Stat_Int HPHealed;
    public Stat_Int GemsSpend;
    public Stat_Int Resurrections;
    public Stat_Int DamageDealt;
	
	public void ResetDaily ()
	{
		this.BroadcastMessage("SM_ResetDaily", SendMessageOptions.DontRequireReceiver);
	}
	
	public void ResetOverall ()
	{
		this.BroadcastMessage("SM_ResetOverAll", SendMessageOptions.DontRequireReceiver);
	}
	
	public void ResetAll ()
	{
		// Each reset touches a separate value, so the order does not change the result.
		ResetDaily();
		ResetOverall();
	}
}

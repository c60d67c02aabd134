/*
 * Keeps the hero configuration in memory and reads each saved property straight from Saver.Game on
 * every access, with no cache. Each property maps to the key "Player." plus its name, so
 * MaxDungeon lives at "Player.MaxDungeon", and an unsaved key yields the default given in its
 * getter. CurrentDungeonNumber is not saved and starts at 1 on each launch. Instance finds or
 * creates the object and keeps it across scenes, so its in-memory fields survive scene changes.
 */
using UnityEngine;
using Google2u;
using static BrivaVia.Lantelin;

/// <summary>
/// The player's progress and purchases, saved under "Player.*" in Saver.Game, and the hero taken
/// into the dungeons. If the scene has no instance, one is created and kept across scene loads.
/// </summary>
public class Player : MonoBehaviour
{
    private static Player instance = null;
    public static Player Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType(typeof(Player)) as Player;
                if (instance == null)
                {
                    instance = new GameObject("Player").AddComponent(typeof(Player)) as Player;
                }

                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }

    /// <summary>
    /// Lives only in memory: this class never saves or loads it.
    /// </summary>
    public HeroConfig HeroCfg = new HeroConfig();

    /// <summary>
    /// The dungeon being played; the main menu sets it when it enters one.
    /// </summary>
    public int CurrentDungeonNumber { get; set; } = 1;

    /// <summary>
    /// Defaults to 1, so the first dungeon counts as reached before anything is saved.
    /// </summary>
    public int MaxDungeon { get { return Load("MaxDungeon", 1); } set { Save("MaxDungeon", value); } }
    public bool DoubleGold { get { return Load("DoubleGold", false); } set { Save("DoubleGold", value); } }
    public bool AdsRemoved { get { return Load("AdsRemoved", false); } set { Save("AdsRemoved", value); } }
    public bool FirstPurchase70Done { get { return Load("FirstPurchase70Done", false); } set { Save("FirstPurchase70Done", value); } }
    public bool FirstPurchase360Done { get { return Load("FirstPurchase360Done", false); } set { Save("FirstPurchase360Done", value); } }
    public bool FirstPurchase750Done { get { return Load("FirstPurchase750Done", false); } set { Save("FirstPurchase750Done", value); } }
    public bool FirstPurchase1550Done { get { return Load("FirstPurchase1550Done", false); } set { Save("FirstPurchase1550Done", value); } }
    public bool FirstPurchase4000Done { get { return Load("FirstPurchase4000Done", false); } set { Save("FirstPurchase4000Done", value); } }
    public bool FirstPurchase8200Done { get { return Load("FirstPurchase8200Done", false); } set { Save("FirstPurchase8200Done", value); } }

    private T Load<T>(string name, T defaultValue)
    {
        string key = "Player." + name;
        // Exists is checked first so a missing key gives the default instead of a Load call on
        // absent data.
        return Saver.Game.Exists(key) ? Saver.Game.Load<T>(key) : defaultValue;
    }

    private void Save<T>(string name, T value)
    {
        Saver.Game.Save(value, "Player." + name);
    }
}

/// <summary>
/// The hero's base values and its four skills.
/// </summary>
[System.Serializable]
public class HeroConfig
{
    public float hp = 100;
    public float dmg = 1;
    public float initiative = 10;
    public Heroes.rowIds heroType;

    /// <summary>
    /// The four default skill types are exactly the ones SkillMaster.GetSkill builds, with
    /// RESURRECTION reached through its default branch.
    /// </summary>
    public Skills.rowIds skill_1_type = Skills.rowIds.DEMORALIZE;
    public Skills.rowIds skill_2_type = Skills.rowIds.STUN;
    public Skills.rowIds skill_3_type = Skills.rowIds.DOUBLE_ATTACK;
    public Skills.rowIds skill_4_type = Skills.rowIds.RESURRECTION;

    public int skill_1_lvl = 1;
    public int skill_2_lvl = 1;
    public int skill_3_lvl = 1;
    public int skill_4_lvl = 1;

    public bool skill_1_locked = false;
    public bool skill_2_locked = false;
    public bool skill_3_locked = false;
    public bool skill_4_locked = false;
}

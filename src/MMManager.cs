using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The main menu: caches an interstitial unless ads are removed, and enters the chosen dungeon for
/// one food.
/// </summary>
public class MMManager : MonoBehaviour
{
    private static MMManager instance = null;
    public static MMManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType(typeof(MMManager)) as MMManager;
            }
            return instance;
        }
    }

    public MMGUIManager Gui;

    public int dungeonToEnter = 1;

    void Start()
    {
        if (!Player.Instance.AdsRemoved)
        {
            ChartBoostImmortal.Instance.CacheAd();
        }
    }

    /// <summary>
    /// Without food the no-food panel opens and the menu stays.
    /// </summary>
    public void EnterDungeonFood()
    {
        if (BrivaVia.Lantelin.Energy.Food.CurrentAmount > 0)
        {
            BrivaVia.Lantelin.Energy.Food.CurrentAmount--;
            Player.Instance.CurrentDungeonNumber = dungeonToEnter;
            SceneManager.LoadScene("Dungeon");
        }
        else
        {
            Gui.ShowNoFoodPanel();
        }
    }
}

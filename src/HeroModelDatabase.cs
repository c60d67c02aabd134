using UnityEngine;
using Google2u;

public class HeroModelDatabase : MonoBehaviour {
  private static HeroModelDatabase instance = null;
  public static HeroModelDatabase Instance {
    get {
      if (instance == null) {
        instance = GameObject.FindObjectOfType(typeof(HeroModelDatabase)) as HeroModelDatabase;
      }
      return instance;
    }
  }

  public Transform heroModel_KNIGHT;
  public Transform heroModel_MAGE;

  /// <summary>
  /// Maps each hero to its model prefab; an unknown hero logs a warning and gets the knight.
  /// </summary>
  public Transform GetHeroModelPrefab(Heroes.rowIds hero) {
    switch(hero) {
      case Heroes.rowIds.KNIGHT: return heroModel_KNIGHT;
      case Heroes.rowIds.MAGE: return heroModel_MAGE;
      default: {
        Debug.LogWarning("Unknown hero: " + hero.ToString());
        return heroModel_KNIGHT;
      }
    }
  }
}

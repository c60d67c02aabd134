/*
 * Holds one static instance that initializes the Chartboost SDK on its first Awake, then caches
 * and shows interstitials at the level-start location.
 */
using UnityEngine;

public class ChartBoostImmortal : MonoBehaviour {

	private static ChartBoostImmortal instance = null;

	public static ChartBoostImmortal Instance
	{
		get {
			return instance; 
		}
	}

	private void Awake() 
	{
		if (instance == null) 
		{
			instance = this;
			ChartboostSDK.CBExternal.init();
		}
		else if (instance != this) 
		{
			// Later copies destroy their whole game object, so the SDK is not initialized again
			// while the first is alive.
			Destroy(gameObject);
		}
	}
	
	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	public void CacheAd()
	{
		ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.LevelStart);
	}

	public void ShowAd()
	{
		ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.LevelStart);
	}
}

/*
 * Loads one XML key-value file and serves values by key through a scene-wide singleton. Instance
 * finds the scene's MiscLoader or creates one and keeps it across scene loads; Awake builds an
 * XMLSerializer for dataPath plus Dir and FileName and loads the pool, and Refresh reloads it from
 * disk.
 */
using UnityEngine;

public class MiscLoader : MonoBehaviour 
{	
	private static MiscLoader instance = null;
	public static MiscLoader Instance
	{
		get 
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(MiscLoader)) as MiscLoader;
				
				if (instance == null) 
				{
					if(Application.isEditor && !Application.isPlaying)
					{
						Debug.LogError("Could not locate a MiscLoader object. You have to have exactly one MiscLoader in the scene.");
					}
					
					// A loader is created even when the error above is logged, so Instance does
					// not return null.
					instance = new GameObject("MiscLoader").AddComponent(typeof(MiscLoader)) as MiscLoader;
				}
				
				DontDestroyOnLoad(instance.gameObject);
			}
			
			return instance;
		}
	}
	
	private string filePath;
	
	[SerializeField]
	private string dir = "/Misc/";
	
	[SerializeField]
	private string fileName = "Misc.xml";
	
	private XMLSerializer serializer;
	
	private LanguageDataPool dataPool;
	
	
	public string Dir
	{
		get{ return dir; }
		set{ dir = value; }
	}
	
	public string FileName
	{
		get{ return fileName; }
		set{ fileName = value; }
	}
	
	private string FilePath
	{
		get{ return filePath; }
		set{ filePath = value; }
	}
	
	
	// Use this for initialization
	void Awake () 
	{
		FilePath = Application.dataPath + Dir;
		
		// The serializer is built once here, so setting Dir or FileName afterwards does not change
		// which file Refresh reads.
		serializer = new XMLSerializer(FilePath, FileName);

		Refresh();
	}
	
	public void Refresh()
	{
		dataPool = null;
		dataPool = serializer.LoadXML();

		
		if(dataPool == null)
		{
			Debug.Log("MiscLoader file could not be found at " + FilePath + FileName + "!");
		}
	}
	
	
	public string GetLocalizedValue(string key)
	{
		// A missing file and a missing key both log an error and return null, so callers must
		// handle null.
		LanguageDataPool.Item itemWon = dataPool != null ? dataPool.GetLocalizedItem(key) : null;
		
		if(itemWon != null)
		{
			return itemWon.value;
		}
		else
		{
			Debug.LogError("Localization not found. Key: " + key);
			return null;
		}
	}
}

/*
 * Wraps one XML key-value file as an IDataProvider; Create is the only way to build one and loads
 * the file at once, Refresh reloads it, and GetValue looks keys up in the loaded pool.
 */
using UnityEngine;

public class XMLFileLoader : IDataProvider 
{
	private string loaderName;
	private string fileName;
	private string filePath;
	private XMLSerializer serializer;
	
	private LanguageDataPool dataPool;


	private XMLFileLoader() : base ()
	{
		
	}

	public static IDataProvider Create(string name, string dir, string fileName)
	{
		XMLFileLoader fileLoader = new XMLFileLoader();
		fileLoader.loaderName = name;
		fileLoader.fileName = fileName;
		fileLoader.filePath = Application.dataPath + dir;
		fileLoader.serializer = new XMLSerializer(fileLoader.filePath, fileLoader.fileName);
		
		fileLoader.Refresh();

		return fileLoader;
	}

	public void Refresh()
	{
		dataPool = null;
		dataPool = serializer.LoadXML();
		
		if(dataPool == null)
		{
			// A missing file leaves the pool null, so every GetValue then logs and returns null
			// until a Refresh succeeds.
			Debug.Log(loaderName + ": XMLFileLoader's file could not be found at " + filePath + fileName + "!");
		}
	}
	
	public string GetValue(string key)
	{
		LanguageDataPool.Item itemWon = dataPool != null ? dataPool.GetLocalizedItem(key) : null;
		
		if(itemWon != null)
		{
			return itemWon.value;
		}
		else
		{
			Debug.LogError(loaderName + ": Value not found. Key: " + key);
			return null;
		}
	}
}

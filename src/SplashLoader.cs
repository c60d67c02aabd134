using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

[RequireComponent(typeof(SplashDisplayer))]
public class SplashLoader : MonoBehaviour 
{
	string directory;
	SplashDisplayer displayer;
	/// <summary>
	/// Kept across loads, so a repeated LoadSplashes adds textures without restarting the display.
	/// </summary>
	bool firstSplash = true;
	
	void Start()
	{
		displayer = GetComponent<SplashDisplayer>();
		
		directory = DataProvider.Misc.GetValue("splashDir");
		LoadSplashes();
	}
	
	void OnDisable()
	{
	}
	
	void AppStart(NotificationCenter.Notification n)
	{
		LoadSplashes();
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "AppStart", true);
	}
	
	
	void LoadSplashes()
	{
		StartCoroutine(LoadSplashesCoroutine());
	}
	
	IEnumerator LoadSplashesCoroutine()
	{
		DirectoryInfo dirInfo	= new DirectoryInfo(Application.dataPath + "/" + directory);
		var files				= dirInfo.GetFiles();
		
		
		displayer.AllSplashesLoaded = false;
		
		foreach(FileInfo fileInfo in files)
		{
			if(IsAcceptableImageFile(fileInfo))
			{
				// FullName is absolute, so the URL does not depend on the working directory.
				string filePath = "file://" + fileInfo.FullName;
				WWW www = new WWW(filePath);
				
				yield return www;
				
				displayer.AddSplash(www.texture);
				www.Dispose();
				if(firstSplash)
				{
					firstSplash = false;
					displayer.StartDisplayingSplashes();
				}
			}
		}
		
		displayer.AllSplashesLoaded = true;
		
	}
	
	bool IsAcceptableImageFile(FileInfo fileInfo)
	{
		return fileInfo.Extension.ToLower().Equals (".jpg") || fileInfo.Extension.ToLower().Equals(".png");
	}
}

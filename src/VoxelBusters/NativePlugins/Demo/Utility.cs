/*
 * Start requests a screenshot named Screenshot.png, and GetScreenshotPath returns that same file
 * name joined to Application.persistentDataPath.
 */
using UnityEngine;
using System.IO;

namespace VoxelBusters.NativePlugins.Demo
{
	public class Utility : MonoBehaviour {

		// Use this for initialization
		void Start () {
			Application.CaptureScreenshot("Screenshot.png");
		}

		public static string GetScreenshotPath ()
		{
			return Path.Combine(Application.persistentDataPath, "Screenshot.png");
		}
	}
}

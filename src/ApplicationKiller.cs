/*
 * Listens to Unity's log while enabled and reacts only to errors and exceptions that match none of
 * the expectedErrors substrings. For such an error it puts a top camera over the scene, shows the
 * error on the attached GUIText, counts down killAppDelay seconds and then quits the application.
 * The label stays hidden until an error like this arrives.
 */
using UnityEngine;
using System.Collections;


[RequireComponent(typeof(GUIText))]
public class ApplicationKiller : MonoBehaviour 
{
	public string[] expectedErrors;
	
	public string text = "Game became unstable. Restarting game in: ";
	public int killAppDelay = 10;
	
	GUIText gText;
	GUIText GText
	{
		get
		{
			if (gText == null)
			{
				gText = GetComponent<GUIText>();
			}
			return gText;
		}
	}
	
	void OnEnable()
	{
		Application.logMessageReceived += HandleLog;
		GText.enabled = false;
	}
	
	void OnDisable()
	{
		Application.logMessageReceived -= HandleLog;
	}
	
	/// <summary>
	/// Warnings, asserts and plain logs are ignored, so the Debug.Log in KillApp never comes back
	/// into this handler.
	/// </summary>
	void HandleLog (string logString, string stackTrace, LogType type)
	{
		if ((type == LogType.Exception) || (type == LogType.Error))
		{
       		ProcessLog(logString, stackTrace);
    	}
	}

	void ProcessLog (string logString,  string stackTrace)
	{
		if (IsUnexpectedError(logString,  stackTrace))
		{
			CreateErrorCam();
			StartCoroutine(KillApp(killAppDelay, logString + '\n' + stackTrace));
		}
	}
	
	/// <summary>
	/// A match in either the message or the stack trace is enough to count the error as expected.
	/// </summary>
	bool IsUnexpectedError (string logString,  string stackTrace)
	{
		foreach (string expectedError in expectedErrors)
		{
			if ((logString.Contains(expectedError)) || (stackTrace.Contains(expectedError)))
			{
				return false;
			}
		}
		return true;
	}
	
	bool errorCamCreated;
	/// <summary>
	/// The flag keeps a second error from creating another camera. Depth 100 with depth-only
	/// clearing draws this camera above the scene without erasing it.
	/// </summary>
	void CreateErrorCam()
	{
		if (!errorCamCreated)
		{
			errorCamCreated = true;
			GameObject go = new GameObject("ErrorCam", typeof(Camera), typeof(GUILayer));
			go.transform.position = Vector3.zero;
			go.GetComponent<Camera>().depth = 100;
			go.GetComponent<Camera>().clearFlags = CameraClearFlags.Depth;
		}
	}

	/// <summary>
	/// Each unexpected error starts its own countdown. With delay 10 the label shows 10 down to 1,
	/// one second apart, then 0 as the quit is requested.
	/// </summary>
	IEnumerator KillApp(int delay, string error)
	{
		GText.enabled = true;
		
		while (delay > 0)
		{
			GText.text = text + delay + "\n\n" + error;
			yield return new WaitForSeconds(1);
			delay--;
		}

		GText.text = text + delay + "\n\n" + error;
		Debug.Log("ApplicationKiller: Quitting the application");
		Application.Quit();
	}
}

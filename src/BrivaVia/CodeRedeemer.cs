using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BrivaVia;

namespace BrivaVia {

	public class CodeRedeemer : MonoBehaviour {

		public RedeemableCodeData[] AllCodesData { get; private set; }
		public string url = "http://www.brivavia.com/Lantelin/Codes/codes_DungeonLoot.txt";

		private bool initialized = false;
		private List<int> redeemedCodeVersions = new List<int>();

		public RedeemableCodeData GetCodeData(string code) {
			foreach (RedeemableCodeData codeData in AllCodesData) {
				if (code.ToLower().Equals(codeData.code.ToLower())) {
					return codeData;
				}
			}
			
			return null;
		}

		private void Initialize() {
			if (!initialized) {
				initialized = true;
				Load();
			}
		}

		public event System.Action<string> CodeRedeemable;
		public event System.Action<string, string> CodeNonredeemable;

		public void CheckCode(string code) {
			Initialize();

			StartCoroutine( CheckCodeCoroutine(code) );
		}

		private IEnumerator CheckCodeCoroutine(string code) {
			WWW www = new WWW(url);  
			
			yield return www;

			if (!string.IsNullOrEmpty(www.text)) {
				bool success = false;
				object outputValue = easy.JSON.JsonDecode(www.text, ref success);

				if (success) {
					Hashtable ht = (Hashtable)outputValue;
					ArrayList codes = (ArrayList)ht["Codes"];

					AllCodesData = new RedeemableCodeData[codes.Count];

					for (int i = 0; i < AllCodesData.Length; i++) {
						Hashtable codeHT = (Hashtable)codes[i];

						AllCodesData[i] = new RedeemableCodeData();
						RedeemableCodeData data = AllCodesData[i];

						data.version = (int)codeHT["version"];
						data.valid = (bool)codeHT["valid"];
						data.testMode = (bool)codeHT["testMode"];
						data.SetTestDevices( (ArrayList)codeHT["testDevices"] );
						data.code = codeHT["code"].ToString();
						data.description = codeHT["description"].ToString();
						data.rewardType = (int)codeHT["rewardType"];
						data.rewardAmount = (int)codeHT["rewardAmount"];
						data.SetPlatforms( (ArrayList)codeHT["platforms"] );

					}

					RedeemableCodeData relevantCodeData = GetCodeData(code);
					if (relevantCodeData != null) {

						if (relevantCodeData.valid) {

							if (!redeemedCodeVersions.Contains(relevantCodeData.version)) {
							
								if (TestModePass(relevantCodeData)) {

									if (PlatformPass(relevantCodeData)) {
										if (CodeRedeemable != null) { CodeRedeemable(code); }
									} else {
										Debug.Log("Code Redeemer: Filtered by Platform");
										if (CodeNonredeemable != null) { CodeNonredeemable(code, "Not a valid code"); }
									}

								} else {
									Debug.Log("Code Redeemer: Filtered by TestMode");
									if (CodeNonredeemable != null) { CodeNonredeemable(code, "Not a valid code"); }
								}


							} else {
								Debug.Log("Code Redeemer: Filtered by version");
								if (CodeNonredeemable != null) { CodeNonredeemable(code, "Code already redeemed"); }
							}

						} else {
							Debug.Log("Code Redeemer: Filtered by validity");
							if (CodeNonredeemable != null) { CodeNonredeemable(code, "Not a valid code"); }
						}

					} else {
						Debug.Log("Code Redeemer: No data found for code: " + code);
						if (CodeNonredeemable != null) { CodeNonredeemable(code, "Not a valid code"); }
					}

				} else {
					Debug.LogWarning("JSON file can not be parsed! Text: " + www.text);
					if (CodeNonredeemable != null) { CodeNonredeemable(code, "Data can not be parsed"); }
				}

			} else {
				Debug.LogWarning("Text is null at " + url);
				if (CodeNonredeemable != null) { CodeNonredeemable(code, "Null data"); }
			}
			www.Dispose();
		}

		// Code Redeemer
		private bool PlatformPass(RedeemableCodeData data) {
			// Check platforms 
			string platformID = GetPlatformID();
			
			foreach (string platform in data.platforms) {
				if (platformID.Equals(platform)) {
					return true;
				}
			}
			return false;
		}

		private string GetPlatformID() {
#if UNITY_ANDROID
			return "Android";
#elif UNITY_IOS
			return "iOS";
#elif UNITY_XBOX360
			return "Xbox";
#elif UNITY_BLACKBERRY
			return "Blackberry";
#elif UNITY_WP8
			return "WP8";
#else
			return string.Empty;
#endif
		}

		private bool TestModePass(RedeemableCodeData data) {

			if (data.testMode) {
				if (IsThisDeviceTestDevice(data)) { return true; }
				return false;
			} else {
				return true;
			}
		}
		
		private bool IsThisDeviceTestDevice(RedeemableCodeData data) {
			// Check if device is defined as test device
			string deviceHash = SystemInfo.deviceUniqueIdentifier;
			
			foreach (string device in data.testDevices) {
				if (deviceHash.Equals(device)) {
					return true;
				}
			}
			return false;
		}

		// Public methods
		public void SetCodeRedeemed(string code) {
			RedeemableCodeData codeData = GetCodeData(code);

			if (codeData != null) {
				redeemedCodeVersions.Add(codeData.version);
				Save ();
			}

		}

		#region Save/Load Methods
		private void Save() {
			Lantelin.Saver.Lantelin.Save (redeemedCodeVersions, "Social.CodeRedeemer.redeemedCodeVersions");
		}

		private void Load() {
			if (Lantelin.Saver.Lantelin.Exists("Social.CodeRedeemer.redeemedCodeVersions")) {
				redeemedCodeVersions = Lantelin.Saver.Lantelin.LoadList<int>("Social.CodeRedeemer.redeemedCodeVersions");
			}
		}
		#endregion

		public class RedeemableCodeData {
			public int version;
			public bool valid;
			public bool testMode;
			public string[] testDevices;
			public string code;
			public string description;
			public int rewardType;
			public int rewardAmount;
			public string[] platforms;

			public void SetTestDevices(ArrayList testDevicesArrayList) {
				testDevices = new string[testDevicesArrayList.Count];
				for (int i = 0; i < testDevicesArrayList.Count; i++) {
					testDevices[i] = testDevicesArrayList[i].ToString();
				}
			}

			public void SetPlatforms(ArrayList platformsArrayList) {
				platforms = new string[platformsArrayList.Count];
				for (int i = 0; i < platformsArrayList.Count; i++) {
					platforms[i] = platformsArrayList[i].ToString();
				}
			}
		}
	}


}

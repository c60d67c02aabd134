using UnityEngine;
using System.Collections;

namespace BrivaVia {
	/// <summary>
	/// Loads the game's custom data (sale and codes flags, sale multiplier, store text) as JSON from
	/// url. An empty url leaves the data not ready.
	/// </summary>
	public class Server : MonoBehaviour {

		public string url = string.Empty;

		public CustomData CustomData = new CustomData();

		// Started in Awake, so scripts that wait on LoadingCustomData in their Start see it loading.
		void Awake() {
			if (!string.IsNullOrEmpty(url)) {
				CustomData.LoadingCustomData = true;
				StartCoroutine(LoadCustomData());
			}
		}

		IEnumerator LoadCustomData() {
			WWW www = new WWW(url);

			yield return www;

			bool success = false;
			Hashtable ht = easy.JSON.JsonDecode(www.text, ref success) as Hashtable;

			if (ht != null) {
				CustomData.Data = new CustomData.Values();
				CustomData.Data.custom_bools = ToArray<bool>((ArrayList)ht["custom_bools"]);
				CustomData.Data.custom_floats = ToArray<float>((ArrayList)ht["custom_floats"]);
				CustomData.Data.custom_strings = ToArray<string>((ArrayList)ht["custom_strings"]);
				CustomData.IsReady = true;
			} else {
				Debug.LogWarning("Server: custom data can not be parsed at " + url);
			}
			CustomData.LoadingCustomData = false;
		}

		static T[] ToArray<T>(ArrayList list) {
			T[] array = new T[list.Count];
			for (int i = 0; i < array.Length; i++) {
				array[i] = (T)System.Convert.ChangeType(list[i], typeof(T));
			}
			return array;
		}
	}

	[System.Serializable]
	public class CustomData {
		public bool LoadingCustomData;
		public bool IsReady;
		public Values Data;

		public class Values {
			public bool[] custom_bools;
			public float[] custom_floats;
			public string[] custom_strings;
		}
	}

}

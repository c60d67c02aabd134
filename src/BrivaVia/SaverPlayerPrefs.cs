/*
 * Implements AbstractSaver on PlayerPrefs for single int, float, string and bool values, storing
 * bool as 1 or 0. Other types, lists and dictionaries only log a warning. Every key is saveTag, an
 * underscore and the tag, for example "Lantelin_RateMe.alreadyRated".
 */
using UnityEngine;
using System.Collections.Generic;

namespace BrivaVia {
	public class SaverPlayerPrefs : AbstractSaver {

		private string filenamePath;
		public string saveTag = "Lantelin";

		private string FilenamePath {
			get {
				// The prefix is built on first use and then cached, so changing saveTag afterwards
				// does not affect later keys.
				if (string.IsNullOrEmpty(filenamePath)) {
					filenamePath = saveTag + "_";
				}
				return filenamePath;
			}
		}

		public override void Save<T> (T item, string tag) {
			if (item is int) { PlayerPrefs.SetInt(FilenamePath + tag, System.Convert.ToInt32(item)); } else
			if (item is float) { PlayerPrefs.SetFloat(FilenamePath + tag, (float)System.Convert.ToDouble(item)); } else
			if (item is string) { PlayerPrefs.SetString(FilenamePath + tag, System.Convert.ToString(item)); } else
			if (item is bool) { PlayerPrefs.SetInt(FilenamePath + tag, System.Convert.ToBoolean(item) ? 1 : 0); } else
			{ Debug.LogWarning("Unsupported type by SaverPlayerPrefs"); }
		}

		public override T Load<T> (string tag) {
			System.Type itemType = typeof(T);

			// Convert.ChangeType bridges the concrete PlayerPrefs result to the generic T. A
			// missing key yields the PlayerPrefs default for that type, and bool is true only when
			// the stored int is 1.
			if (itemType == typeof(int)) { return (T)System.Convert.ChangeType(PlayerPrefs.GetInt(FilenamePath + tag), typeof(T)); } else
			if (itemType == typeof(float)) { return (T)System.Convert.ChangeType(PlayerPrefs.GetFloat(FilenamePath + tag), typeof(T)); } else
			if (itemType == typeof(string)) { return (T)System.Convert.ChangeType(PlayerPrefs.GetString(FilenamePath + tag), typeof(T)); } else
			if (itemType == typeof(bool)) { return (T)System.Convert.ChangeType( (PlayerPrefs.GetInt(FilenamePath + tag) == 1 ? true : false ), typeof(T)); } else
			{ Debug.LogWarning("Unsupported type by SaverPlayerPrefs"); return default(T); }
		}

		public override void Save<T>(List<T> item, string tag) {
			Debug.LogWarning("Save list is not supported in SaverPlayerPrefs");
		}

		public override List<T> LoadList<T>(string tag) {
			Debug.LogWarning("LoadList is not supported in SaverPlayerPrefs");
			// Returns null rather than an empty list; LoadDictionary below does the same.
			return null;
		}

		public override void Save<T, K>(Dictionary<T, K> item, string tag) {
			Debug.LogWarning("Save dictionary is not supported in SaverPlayerPrefs");
		}

		public override Dictionary<T, K> LoadDictionary<T, K>(string tag) {
			Debug.LogWarning("LoadDictionary is not supported in SaverPlayerPrefs");
			return null;
		}

		public override bool Exists(string tag) {
			return PlayerPrefs.HasKey(FilenamePath + tag);
		}

		public override bool SaveExists () {
			// Always returns true whatever keys are stored, and DeleteSave below removes nothing.
			return true;
		}

		public override void DeleteSave () {
			Debug.LogWarning("Delete Save is not supported in SaverPlayerPrefs");
		}
	}

}

/*
 * Defines the tag-keyed persistence contract that components call through SaverManager: paired
 * save and load for single values, lists and dictionaries, a per-tag Exists check, and whole-save
 * existence and deletion.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BrivaVia {
	public abstract class AbstractSaver : MonoBehaviour {

		public abstract void Save<T> (T item, string tag);
		public abstract T Load<T> (string tag);

		public abstract void Save<T> (List<T> item, string tag);
		public abstract List<T> LoadList<T> (string tag);

		public abstract void Save<T, K> (Dictionary<T, K> item, string tag);
		public abstract Dictionary<T, K> LoadDictionary<T, K> (string tag);

		public abstract bool Exists (string tag);
		
		public abstract bool SaveExists ();
		public abstract void DeleteSave ();
	}

}

/*
 * Implements AbstractSaver by passing every call to ES2 with a key formed from filename, "?tag="
 * and the tag, for example "LantelinSave.txt?tag=RateMe.alreadyRated". The prefix is cached on
 * first use.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BrivaVia {
	public class SimpleSaver : AbstractSaver {

		private string filenamePath;
		public string filename = "LantelinSave.txt";

		private string FilenamePath {
			get {
				if (string.IsNullOrEmpty(filenamePath)) {
					filenamePath = filename + "?tag=";
				}
				return filenamePath;
			}
		}

		// Save/Load Methods
		public override void Save<T> (T item, string tag) {
			ES2.Save(item, FilenamePath + tag);
		}
		public override T Load<T> (string tag) {
			return ES2.Load<T>(FilenamePath + tag);
		}
		
		public override void Save<T> (List<T> item, string tag) {
			ES2.Save(item, FilenamePath + tag);
		}
		public override List<T> LoadList<T> (string tag) {
			return ES2.LoadList<T>(FilenamePath + tag);
		}
		
		public override void Save<T, K> (Dictionary<T, K> item, string tag) {
			ES2.Save(item, FilenamePath + tag);
		}
		public override Dictionary<T, K> LoadDictionary<T, K> (string tag) {
			return ES2.LoadDictionary<T, K>(FilenamePath + tag);
		}

		public override bool Exists (string tag) {
			return ES2.Exists(FilenamePath + tag);
		}

		public override bool SaveExists () {
			// SaveExists and DeleteSave pass the bare filename with no tag, so they act on it as a
			// whole rather than on one entry.
			return ES2.Exists (filename);
		}

		public override void DeleteSave () {
			ES2.Delete (filename);
		}
	}

}

/*
 * Exposes the inspector-assigned RewardPath for access through Lantelin.SignUp.
 */
using UnityEngine;
using BrivaVia;

namespace BrivaVia {
	public class SignUp : MonoBehaviour {

		public RewardPath RewardPath;

		// Save/Load Methods
		private void Save() {

		}

		private void Load() {

		}
	}

}

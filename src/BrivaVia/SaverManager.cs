/*
 * Holds two inspector-assigned savers; the shown components persist through Lantelin.
 */
using UnityEngine;

namespace BrivaVia {
	public class SaverManager : MonoBehaviour {

		public AbstractSaver Lantelin;
		public AbstractSaver Game;
	}

}

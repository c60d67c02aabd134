/*
 * A scene component whose only content is a public Server reference.
 */
using UnityEngine;

namespace BrivaVia {
	public class SocialManager : MonoBehaviour {

		public Server Server;
	}

}

using UnityEngine;

namespace BrivaVia
{
    public class Casino : MonoBehaviour {
		public JackpotSpin Jackpot;
    }
}

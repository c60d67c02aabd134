using UnityEngine;

namespace BrivaVia{
    public class CurrencyManager : MonoBehaviour {
        public Currency Gold;
        public Currency Gems;
    }
}

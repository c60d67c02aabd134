using UnityEngine;
using UnityEngine.UI;

namespace BrivaVia {
    /// <summary>
    /// A component which displays amount of the given currency in a UI text.
    /// </summary>
    public class CurrencyLabel : MonoBehaviour {
        public Text text;
        private Currency currencyToShow;
        public bool gold;
        public bool gems = true;


        /// <summary>
        /// Subscribes before the first Refresh, so later changes keep the text current.
        /// </summary>
        private void Start() {
            currencyToShow = GetCurrencyToShow();
            currencyToShow.CurrencyChanged += Refresh;
            Refresh();
        }
        
        /// <summary>
        /// The null check covers a label destroyed before Start ran.
        /// </summary>
        private void OnDestroy() {
            if (currencyToShow != null) {
                currencyToShow.CurrencyChanged -= Refresh;
            }
        }
        
        /// <summary>
        /// Retrieves the appropriate currency component from the static Currency class based on the provided flags.
        /// </summary>
        /// <returns>The currency component corresponding to the gold or gems flag; otherwise, null if neither is set.</returns>
        private Currency GetCurrencyToShow() {
            // Gold is checked first, so with both flags set the label shows gold.
            if (gold) {
                return Lantelin.Currency.Gold;
            }
            
            if (gems) {
                return Lantelin.Currency.Gems;
            }
            
            return null;
        }
        
        private void Refresh() {
            // Concatenating with an empty string turns the int into text.
            text.text = "" + currencyToShow.Amount;
        }
    }
}

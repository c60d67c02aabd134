/*
 * Keeps a persistent, non-negative currency balance keyed by the GameObject's name, loading it
 * lazily on first access or in Start, saving on every change and then raising CurrencyChanged for
 * listeners.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace BrivaVia {
    /// <summary>
    /// A component for managing coins/money/whatever in the game with persistence enabled.
    /// </summary>
    public class Currency : MonoBehaviour {
        /// <summary>
        /// ObscuredInt from the anti-cheat library keeps the value obscured in memory and converts
        /// implicitly to and from int.
        /// </summary>
        private ObscuredInt amount;
        private bool initialized;
        public int startingAmount = 10;
        
        public event Action CurrencyChanged;
        public int Amount {
            get {
                Initialize();
                return amount;
            }
            set {
                Initialize();
                // Negative values clamp to zero, so setting -5 stores 0.
                int newAmount = Mathf.Max(0, value);
                if (amount != newAmount) {
                    amount = newAmount;
                    Save();
                    
                    if (CurrencyChanged != null) {
                        CurrencyChanged.Invoke();
                    }
                }
            }
        }
        
        private void Initialize() {
            if (!initialized) {
                initialized = true;
                Load();
            }
        }
        
        private void Start() {
            Initialize();
        }
        
        private void Save() {
            Lantelin.Saver.Lantelin.Save<int>(Amount, "Currency." + gameObject.name + ".amount");
        }
        
        private void Load() {
            string key = "Currency." + gameObject.name + ".amount";
            if (Lantelin.Saver.Lantelin.Exists(key)) {
                amount = Lantelin.Saver.Lantelin.Load<int>(key);
            }
            else {
                // Used only when no saved value exists for this name; two currencies on
                // GameObjects with the same name share one save key.
                amount = startingAmount;
            }
        }
    }
}

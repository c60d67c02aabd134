/*
 * Shows the food energy as "current/max" in a UI text. It subscribes to EnergyChanged in Start so
 * each change redraws the text, and unsubscribes on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BrivaVia{
    public class EnergyLabel : MonoBehaviour {
        public Text text;
        public bool food=true;

        Energy energyToShow;

        /// <summary>
        /// If food is false, GetEnergyToShow returns null and the label is left as it is.
        /// </summary>
        void Start()
        {
            energyToShow = GetEnergyToShow();
            if(energyToShow == null){
                return;
            }

            energyToShow.EnergyChanged += Refresh;

            Refresh();
        }

        void OnDestroy()
        {
            if(energyToShow!=null){
                energyToShow.EnergyChanged -= Refresh;
            }
        }

        Energy GetEnergyToShow()
        {
            if(food){
                return Lantelin.Energy.Food;
            }

            return null;
        }

        void Refresh(){
            // Reading CurrentAmount can run the energy's one-time load on first use.
            text.text = energyToShow.CurrentAmount + "/" + energyToShow.MaxAmount;
        }
    }
}

/*
 * Shows the time left until the next food energy refill, or "MAX" at the cap, by polling once a
 * second in a coroutine started from Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

namespace BrivaVia{
    public class EnergyTimeLabel : MonoBehaviour {
        public Text text;
        public bool food=true;

        Energy energyToShow;

        bool done;

        void Start()
        {
            done = false;

            energyToShow = GetEnergyToShow();
            if(energyToShow == null){
                return;
            }

            StartCoroutine(RefreshCoroutine());
        }

        void OnDestroy()
        {
            // Setting done ends the loop at its next check.
            done = true;
        }

        Energy GetEnergyToShow()
        {
            if(food){
                return Lantelin.Energy.Food;
            }

            return null;
        }

        IEnumerator RefreshCoroutine(){
            while(!done){
                if(energyToShow.CurrentAmount<energyToShow.MaxAmount){
                    // SecondsToReplenish is -1 when the refill timer is not running, and that
                    // value is passed to the formatter unchanged.
                    text.text = Lantelin.Utils.GetFormattedTime_Minutes(energyToShow.SecondsToReplenish);
                } else {
                    text.text = "MAX";
                }
                yield return new WaitForSeconds(1f);
            }
        }
    }
}

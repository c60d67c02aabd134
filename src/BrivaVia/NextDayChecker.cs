/*
 * Remembers when a check was last marked and saves it per object name as a binary DateTime.
 * IsNextDay loads that time once and passes now and the stored time to
 * Lantelin.Utils.IsAtLeastNextDay. With nothing saved, lastCheck stays DateTime.MinValue.
 */
using UnityEngine;
using System;

namespace BrivaVia{
    public class NextDayChecker : MonoBehaviour {
        DateTime lastCheck = DateTime.MinValue;

        bool initialized = false;
        
        void Initialize(){
            if(!initialized){
                Load();

                initialized = true;
            }
        }
        
        public bool IsNextDay(){
            Initialize();

            return Lantelin.Utils.IsAtLeastNextDay(DateTime.Now,lastCheck);
        }

        public void SetCheckAtNow(){
            // Saved immediately so the mark survives restarts.
            lastCheck = DateTime.Now;
            Save();
        }

        void Save(){
            Lantelin.Saver.Lantelin.Save(lastCheck.ToBinary(),"NextTimeChecker.Day."+gameObject.name+".lastCheck");
        }

        void Load(){
            string lastCheckKey = "NextTimeChecker.Day."+gameObject.name+".lastCheck";
            if(Lantelin.Saver.Lantelin.Exists(lastCheckKey)){
                lastCheck = DateTime.FromBinary(Lantelin.Saver.Lantelin.Load<long>(lastCheckKey));
            }
        }
    }
}

/*
 * Tracks a saved, capped energy count that refills over time through a named Lantelin.Timer.
 * Initialize runs once, from the first property read or from Start. It loads the saved count,
 * reuses or registers the timer keyed by "Energy." plus the object's name, and subscribes to the
 * timer's ready event. Setting CurrentAmount saves the value, starts or stops the refill timer
 * around MaxAmount and raises EnergyChanged. Refill ticks come back in through that same setter.
 */
using UnityEngine;
using System;

namespace BrivaVia
{
    public class Energy : MonoBehaviour {
        public int MaxAmount = 5;
        public int startingAmount = 5;
        private int currentAmount;

        public TimerSpan replenishDuration;
        private TimerAction replenishAction;

        private bool initialized = false;

        public event System.Action EnergyChanged;

        public int CurrentAmount{
            get{
                Initialize();
                return currentAmount;
            }
            set{
                Initialize();
                // Negative values become 0. There is no upper clamp here, so a value above
                // MaxAmount is stored and only the timer is stopped.
                int newValue = Mathf.Max(0,value);
                if(currentAmount!=newValue){
                   currentAmount = newValue;
                   Save();

                   if(currentAmount<MaxAmount && !Lantelin.Timer.IsTimerRunning(replenishAction)){
                       Lantelin.Timer.StartTimer(replenishAction);
                   }

                   if(currentAmount>=MaxAmount && Lantelin.Timer.IsTimerRunning(replenishAction)){
                       Lantelin.Timer.StopTimer(replenishAction);
                   }

                   if(EnergyChanged!=null){
                       EnergyChanged();
                   }
                }
            }
        }
        
        void Initialize(){
            if(!initialized){
                Load();

                // Reusing an existing timer keeps any refill already counting. Only a newly
                // registered timer is started here, and only when the count is below the cap.
                if(Lantelin.Timer.ExistsTimer("Energy." + gameObject.name)){
                    replenishAction = Lantelin.Timer.GetTimer("Energy." + gameObject.name);
                } else {
                    replenishAction = Lantelin.Timer.RegisterTimer("Energy." + gameObject.name, replenishDuration);
                    if(currentAmount<MaxAmount){
                        Lantelin.Timer.StartTimer(replenishAction);
                    }
                }

                replenishAction.ActionReady += EnergyReplenished;

                initialized = true;
            }
        }

        public int SecondsToReplenish{
            get{
                Initialize();
                if(replenishAction.IsRunning){
                    return replenishAction.GetRemainingSecondsToAction();
                }
                return -1;
            }
        }

        void Start(){
            Initialize();
        }

        void OnDestroy(){
            if(replenishAction!=null){
                replenishAction.ActionReady -= EnergyReplenished;
            }
        }

        void EnergyReplenished(int readyCount){
            // Grants no more than the room left under the cap: at 3 of 5 with readyCount 4, toGet
            // is 2.
            int toGet = Mathf.Min(readyCount,MaxAmount-CurrentAmount);
            CurrentAmount += toGet;
        }

        void Save(){
            Lantelin.Saver.Lantelin.Save(CurrentAmount, "Energy." + gameObject.name + ".currentAmount");
        }

        void Load(){
            string key = "Energy." + gameObject.name + ".currentAmount";

            if(Lantelin.Saver.Lantelin.Exists(key)){
                currentAmount = Lantelin.Saver.Lantelin.Load<int>(key);
            } else {
                currentAmount = startingAmount;
            }
        }
    }
}

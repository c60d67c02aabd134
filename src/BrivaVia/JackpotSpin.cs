/*
 * Picks slot results as indexes into spinItems, using two weighted draws. Every spin except the
 * last uses the visual weights, so only the final result follows realWeight. Both tables are built
 * in Initialize, which Start calls. Spin makes the draws in a coroutine, waits an eased delay
 * before each one and reports the index, the total and the result to a callback. GetSpins returns
 * all the draws at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace BrivaVia
{
    [System.Serializable]
    public class SpinItem
    {
        public float realWeight;
        public float visualWeight;
    }

    public class JackpotSpin : MonoBehaviour {
        public SpinItem[] spinItems;

        private WeightedRandom<int> realWR;
        private WeightedRandom<int> visualWR;

        private bool initialized=false;

        public EaserEase easeType = EaserEase.OutSine;
        public float lastDelay = 1.0f;

        public int SpinItemsCount{
            get{
                return spinItems.Length;
            }
        }

        void Initialize(){
            if(!initialized){
                realWR = new WeightedRandom<int>();
                visualWR = new WeightedRandom<int>();

                for(int i = 0; i < spinItems.Length; ++i){
                    realWR.AddWeight(i,spinItems[i].realWeight);
                    visualWR.AddWeight(i,spinItems[i].visualWeight);
                }

                initialized = true;
            }
        }

        void Start(){
            Initialize();
        }

        public int[] GetSpins(int numberOfSpins){
            int[] spins = new int[numberOfSpins];

            for(int i = 0; i < numberOfSpins; ++i){
                WeightedRandom<int> wr;
                if(i<numberOfSpins-1){
                    wr = visualWR;
                } else {
                    wr = realWR;
                }

                spins[i] = wr.Next();
            }

            return spins;
        }

        public void Spin(int numberOfSpins, System.Action<int,int,int> OnSpinAction){
            StartCoroutine(GetSpinsCoroutine(numberOfSpins, OnSpinAction));
        }

        IEnumerator GetSpinsCoroutine(int numberOfSpins, System.Action<int,int,int> OnSpinAction){
            for(int i = 0; i < numberOfSpins; ++i){
                // The ease ratio climbs to 1 on the last spin: with 4 spins the ratios are 0.25,
                // 0.5, 0.75 and 1.0, each eased between 0 and lastDelay.
                yield return new WaitForSeconds(GetNextDelay((float)(i+1)/(float)numberOfSpins));

                WeightedRandom<int> currentWR = i<numberOfSpins-1?visualWR:realWR;
                OnSpinAction(i,numberOfSpins,currentWR.Next());
            }
        }

        float GetNextDelay(float ratio){
            return Easer.Ease(easeType, 0.0f,lastDelay,ratio);
        }
    }
}

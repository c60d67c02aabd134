/*
 * Holds an inspector reference to the food energy component.
 */
using UnityEngine;

namespace BrivaVia{
    public class EnergyManager : MonoBehaviour {
        public Energy Food;
    }
}

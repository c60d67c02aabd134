/*
 * On Awake, resets the services and registers a standard time service at speed 1.
 */
using UnityEngine;

public class ServicesInitializer : MonoBehaviour {
    void Awake(){
        Services.Initialize();
        Services.RegisterGameTime(TimeServiceStandard.FromSpeed(1f));
    }
}

/*
 * Wraps another ITimeService and forwards every member. It logs each read and each change, and the
 * setters log the old value and the new value read back from the wrapped service.
 */
using UnityEngine;

public class TimeServiceDebug : ITimeService {
    private ITimeService wrapee;

    private TimeServiceDebug(ITimeService service){
        wrapee = service;
    }

    public static TimeServiceDebug FromTimeService(ITimeService wrapee){
        return new TimeServiceDebug(wrapee);
    }

    public float tpf{
        get{
            // Each tpf read calls the wrapped getter twice, once for the log and once for the
            // result.
            Debug.Log("TimeServiceDebug - tpf: " + wrapee.tpf);
            return wrapee.tpf;
        }
    }

    public float Speed{
        get{
            Debug.Log("TimeServiceDebug - Speed: " + wrapee.Speed);
            return wrapee.Speed;
        }
        set{
            float speed = wrapee.Speed;
            wrapee.Speed = value;
            Debug.Log("TimeServiceDebug - Speed Set from: " + speed + ", to: " + wrapee.Speed);
        }
    }

    public bool Pause{
        get{
            Debug.Log("TimeServiceDebug - Pause: " + wrapee.Pause);
            return wrapee.Pause;
        }
        set{
            bool pause = wrapee.Pause;
            wrapee.Pause = value;
            Debug.Log("TimeServiceDebug - Pause Set from: " + pause + ", to: " + wrapee.Pause);
        }
    }
}

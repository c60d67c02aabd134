/*
 * Wraps another ITimeService and times each tpf read under its label with SimpleProfiler, printing
 * the profiler's totals on every read. Speed and Pause pass straight through.
 */
using UnityEngine;

public class TimeServiceProfiler : ITimeService {
    private ITimeService wrapee;
    private string label;

    private TimeServiceProfiler(string label, ITimeService service){
        wrapee = service;
        this.label = label;
    }

    public static TimeServiceProfiler FromService(string label, ITimeService wrapee){
        return new TimeServiceProfiler(label, wrapee);
    }

    public float tpf{
        get{
            SimpleProfiler.Instance.MarkStart(label);
            float tpf = wrapee.tpf;
            SimpleProfiler.Instance.MarkEnd(label);
            // Print logs every profiled label, so each tpf read writes the whole table to the log.
            SimpleProfiler.Instance.Print();
            return tpf;
        }
    }

    public float Speed{
        get{
            return wrapee.Speed;
        }
        set{
            wrapee.Speed = value;
        }
    }

    public bool Pause{
        get{
            return wrapee.Pause;
        }
        set{
            wrapee.Pause = value;
        }
    }
}

/*
 * A singleton, created on first access and kept across scene loads, that adds up wall-clock time
 * per label between MarkStart and MarkEnd calls and counts the calls. Print logs each label's
 * total, call count and average in milliseconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimpleProfiler : MonoBehaviour {

    private static SimpleProfiler instance;
    private Dictionary<string, float> times = new Dictionary<string, float>();
    private Dictionary<string, float> startTimes = new Dictionary<string, float>();
    private Dictionary<string, int> callTimes = new Dictionary<string, int>();

	public static SimpleProfiler Instance {
        get {
            if(instance == null){
                GameObject go = new GameObject("SimpleProfiler");
                instance = go.AddComponent<SimpleProfiler>();
                DontDestroyOnLoad(go);
            }
            return SimpleProfiler.instance;
        }
    }

    public void MarkStart(string name){
        // realtimeSinceStartup is unscaled, so time scale and pause do not affect the
        // measurements.
        float startTime = Time.realtimeSinceStartup;
        
        if(!startTimes.ContainsKey(name)){
            startTimes.Add(name,0);
        }

        startTimes[name] = startTime;
    }

    public void MarkEnd(string name){
        float endTime = Time.realtimeSinceStartup;

        // MarkEnd needs an earlier MarkStart with the same name, or this dictionary lookup throws
        // KeyNotFoundException.
        float startTime = startTimes[name];

        if(!times.ContainsKey(name)){
            times.Add(name,0);
        }

        times[name] += endTime - startTime;

        if(!callTimes.ContainsKey(name)){
            callTimes.Add(name,0);
        }

        callTimes[name]++;
    }

    public void Print(){
        foreach(string key in times.Keys) {
            float time = times[key];
            int count = callTimes[key];

            // Example: 0.03 s over 3 calls logs 30ms overall and a 10ms average.
            Debug.Log(key + " - OverallTime: " + time*1000 + "ms, Calls: " 
                + count + ", Average: " + time/count*1000 + "ms");
        }
    }
}

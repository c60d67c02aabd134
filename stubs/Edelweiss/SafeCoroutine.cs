// Stand-in for Edelweiss.Coroutine: a coroutine that can be asked whether it runs and be stopped,
// on top of the engine's StartCoroutine.
using System.Collections;
using UnityEngine;

namespace Edelweiss.Coroutine
{
    public class SafeCoroutine
    {
        internal MonoBehaviour owner;
        internal UnityEngine.Coroutine coroutine;
        public bool IsRunning { get { return coroutine != null && !coroutine.done; } }
        public void Stop() { owner.StopCoroutine(coroutine); }
    }

    public static class SafeCoroutineExtensions
    {
        public static SafeCoroutine StartSafeCoroutine(this MonoBehaviour owner, IEnumerator routine)
        {
            return new SafeCoroutine { owner = owner, coroutine = owner.StartCoroutine(routine) };
        }
    }
}

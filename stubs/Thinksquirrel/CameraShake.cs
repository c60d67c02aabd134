// Stand-in for Thinksquirrel's CameraShake: a camera effect of the renderer, which is not rebuilt;
// it counts the shakes.
using UnityEngine;

namespace Thinksquirrel.Utilities
{
    public static class CameraShake
    {
        public static int Shakes;
        static CameraShake() { Engine.ResetHooks.Add(() => Shakes = 0); }
        public static void ShakeAll() { Shakes++; }
    }
}

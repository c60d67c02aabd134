// Stand-in for Thinksquirrel's CameraShake: a camera effect of the renderer, which is not rebuilt;
// it does nothing.

namespace Thinksquirrel.Utilities
{
    public static class CameraShake
    {
        public static void ShakeAll() { }
    }
}

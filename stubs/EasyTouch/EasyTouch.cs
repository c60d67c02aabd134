// Stand-in for the EasyTouch input package: a touch screen is a device and is not rebuilt; the
// host raises the gestures with Tap and Swipe.
using UnityEngine;

public class Gesture
{
    public GameObject pickedObject;
    public EasyTouch.SwipeDirection swipe;
}

public class EasyTouch
{
    public enum SwipeDirection { None, Left, Right, Up, Down }
    public delegate void TouchHandler(Gesture gesture);

    public static event TouchHandler On_SimpleTap;
    public static event TouchHandler On_SwipeEnd;

    static EasyTouch() { Engine.ResetHooks.Add(() => { On_SimpleTap = null; On_SwipeEnd = null; }); }

    public static void Tap(GameObject picked) { On_SimpleTap?.Invoke(new Gesture { pickedObject = picked }); }
    public static void Swipe(SwipeDirection direction) { On_SwipeEnd?.Invoke(new Gesture { swipe = direction }); }
}

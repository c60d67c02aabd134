/*
 * Turns the end of an EasyTouch swipe into Next or Previous calls on the linked ItemContainer.
 * Left and Up map to Next, and Right and Down map to Previous, each pair only while its flag is
 * set.
 */
using UnityEngine;

public class ItemContainerSwipeController : MonoBehaviour
{
    public ItemContainer container;

    public bool enableLeftRightSwipes = true;
    public bool enableUpDownSwipes = false;

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps a disabled or destroyed controller
        // from reacting to swipes.
        EasyTouch.On_SwipeEnd += HandleOn_SwipeEnd;
    }

    void OnDisable()
    {
        EasyTouch.On_SwipeEnd -= HandleOn_SwipeEnd;
    }

    void HandleOn_SwipeEnd(Gesture gesture)
    {
        if (enableLeftRightSwipes)
        {
            if (gesture.swipe == EasyTouch.SwipeDirection.Left)
            {
                container.Next();
            }

            if (gesture.swipe == EasyTouch.SwipeDirection.Right)
            {
                container.Previous();
            }
        }

        // Both flags can be on at once, and then either axis moves the container.
        if (enableUpDownSwipes)
        {
            if (gesture.swipe == EasyTouch.SwipeDirection.Up)
            {
                container.Next();
            }

            if (gesture.swipe == EasyTouch.SwipeDirection.Down)
            {
                container.Previous();
            }
        }
    }
}

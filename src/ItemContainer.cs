/*
 * Scrolls a container so that the selected entry of items moves to where the container's parent
 * has its origin. Next and Previous step the index by one, store a start and target position, tell
 * the newly selected item through an ItemContainer_Selected message and raise ItemSelectedEvent,
 * and enable the component. Update then eases toward the target over 1/speed seconds and disables
 * itself on arrival.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ItemContainer : MonoBehaviour
{
    public EaserEase easeType = EaserEase.OutCubic;

    public float speed = 1f;

    public List<Transform> items;

    /// <summary>
    /// Clamped into range in Start, then kept in range by CanDoNext and CanDoPrevious.
    /// </summary>
    public int currectlySelectedIndex = 0;

    Vector3 fromVector, toVector;
    Transform myTr;
    float t;

    public event Action<int> ItemSelectedEvent;

    void Start()
    {
        myTr = transform;
        // Update only runs during a move, which Next and Previous turn on.
        enabled = false;

        if (items != null && items.Count > 0)
        {
            // For example, an index of 5 with 3 items becomes 2.
            currectlySelectedIndex = Mathf.Clamp(currectlySelectedIndex, 0, items.Count - 1);
            if (items[currectlySelectedIndex] != null)
            {
                items[currectlySelectedIndex].gameObject.SendMessage("ItemContainer_Selected", SendMessageOptions.DontRequireReceiver);
                // Only handlers subscribed before Start hear about the initial selection.
                if (ItemSelectedEvent != null)
                {
                    ItemSelectedEvent(currectlySelectedIndex);
                }
            }
        }
    }

    public bool CanDoNext()
    {
        // With 3 items, this is true only for indices 0 and 1.
        return currectlySelectedIndex < items.Count - 1;
    }

    public bool CanDoPrevious()
    {
        return currectlySelectedIndex > 0;
    }

    public void Next()
    {
        if (CanDoNext())
        {
            var item = items[currectlySelectedIndex + 1];

            fromVector = myTr.localPosition;
            // Minus the item's local position places that item at the container's parent origin
            // when the items are unscaled, unrotated children of the container.
            toVector = -item.localPosition;
            // Restarting from the current position means a move begun during another move eases on
            // from wherever the container is.
            t = 0f;

            enabled = true;

            currectlySelectedIndex++;
            item.gameObject.SendMessage("ItemContainer_Selected", SendMessageOptions.DontRequireReceiver);

            if (ItemSelectedEvent != null)
            {
                ItemSelectedEvent(currectlySelectedIndex);
            }
        }
    }

    public void Previous()
    {
        if (CanDoPrevious())
        {
            var item = items[currectlySelectedIndex - 1];

            fromVector = myTr.localPosition;
            toVector = -item.localPosition;
            t = 0f;

            enabled = true;

            currectlySelectedIndex--;
            item.gameObject.SendMessage("ItemContainer_Selected", SendMessageOptions.DontRequireReceiver);

            if (ItemSelectedEvent != null)
            {
                ItemSelectedEvent(currectlySelectedIndex);
            }
        }
    }

    void Update()
    {
        // With speed 2, t reaches 1 after 0.5 seconds.
        t += Time.deltaTime * speed;

        myTr.localPosition = Easer.EaseVector3(easeType, fromVector, toVector, t);

        // Snapping to the exact target removes any overshoot or shortfall left by the last frame's
        // step.
        if (t >= 1f)
        {
            t = 1f;
            myTr.localPosition = toVector;
            enabled = false;
        }
    }
}

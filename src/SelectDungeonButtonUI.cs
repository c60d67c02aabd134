/*
 * Draws a dungeon button's title and its locked or unlocked state, and forwards taps to
 * TappedEvent subscribers.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SelectDungeonButtonUI : MonoBehaviour
{
    public Text title;
    public GameObject lockedObject;
    public GameObject unlockedObject;
    public Button button;

    public event Action TappedEvent;

    public void Refresh(int dungeonNumber)
    {
        title.text = "Dungeon " + dungeonNumber;

        // Dungeons up to the player's maximum are playable. For example, MaxDungeon 5 leaves
        // dungeon 6 and beyond locked, with the button disabled.
        if(dungeonNumber <= Player.Instance.MaxDungeon)
        {
            lockedObject.SetActive(false);
            unlockedObject.SetActive(true);
            button.interactable = true;
        }
        else
        {
            lockedObject.SetActive(true);
            unlockedObject.SetActive(false);
            button.interactable = false;
        }
    }

    public void Tapped()
    {
        if(TappedEvent != null)
        {
            TappedEvent();
        }
    }
}

/*
 * One recycled scroller cell for a dungeon. Assigning a new number redraws its UI, and a tap
 * stores that number on the manager before entering the dungeon.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;

public class SelectDungeonButton : EnhancedScrollerCellView
{
    private SelectDungeonButtonUI ui;
    /// <summary>
    /// Starts at -1 so the first real assignment always differs and triggers a redraw.
    /// </summary>
    private int dungeonNumber = -1;

    public int DungeonNumber
    {
        get { return dungeonNumber; }
        set 
        { 
            if(dungeonNumber != value)
            {
                dungeonNumber = value;
                Refresh();
            }
        }
    }

    private SelectDungeonButtonUI UI
    {
        get
        {
            if(ui == null)
            {
                ui = GetComponent<SelectDungeonButtonUI>();
                // Subscribed only on the first access, so the handler is attached once.
                ui.TappedEvent += EnterDungeon;
            }

            return ui;
        }
    }

    private void Refresh()
    {
        UI.Refresh(DungeonNumber);
    }

    private void EnterDungeon()
    {
        MMManager.Instance.dungeonToEnter = DungeonNumber;
        MMManager.Instance.EnterDungeonFood();
    }
}

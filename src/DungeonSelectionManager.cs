/*
 * Feeds an EnhancedScroller a list of dungeon buttons: the unlocked dungeons plus a few locked
 * ones ahead, all rows the same height. The panel is shown and the data reloaded on demand.
 */
using EnhancedUI.EnhancedScroller;
using System.Collections.Generic;
using UnityEngine;

public class DungeonSelectionManager : MonoBehaviour, IEnhancedScrollerDelegate
{
    public SelectDungeonButton selectDungeonButtonPrefab;
    public EnhancedScroller scroller;
    public GameObject panel;
    private List<SelectDungeonData> data;

    public float selectDungeonButtonHeight = 106;
    public int lockedDungeonsAhead = 3;

    private void Start()
    {
        data = new List<SelectDungeonData>();
        // Built once. For example, MaxDungeon 5 with lockedDungeonsAhead 3 gives dungeons 1 to 8,
        // where 6 to 8 show as locked.
        for (int i = 1; i <= Player.Instance.MaxDungeon + lockedDungeonsAhead; i++)
        {
            var selectDungeonData = new SelectDungeonData();
            selectDungeonData.dungeonNumber = i;
            data.Add(selectDungeonData);
        }

        // Set after the data exists, because the scroller asks this delegate for cell counts and
        // views.
        scroller.Delegate = this;
    }

    public void ShowDungeonSelection()
    {
        panel.SetActive(true);
        scroller.ReloadData();
        scroller.JumpToDataIndex(data.Count, 1f, 0.5f);
    }

    public void HideDungeonSelection()
    {
        panel.SetActive(false);
    }

    #region EnhancedScroller Handlers
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return data.Count;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return selectDungeonButtonHeight;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        // Cells are recycled from the scroller's pool, so each one is given its dungeon number
        // again here.
        var cellView = scroller.GetCellView(selectDungeonButtonPrefab) as SelectDungeonButton;
        cellView.DungeonNumber = data[dataIndex].dungeonNumber;

        return cellView;
    }
    #endregion
}

// Stand-in for EnhancedUI's EnhancedScroller: ReloadData asks the delegate for every cell and lays
// them under the scroller, without recycling; nothing is drawn or scrolled.
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public class EnhancedScrollerCellView : MonoBehaviour
    {
    }

    public class EnhancedScroller : MonoBehaviour
    {
        public IEnhancedScrollerDelegate Delegate;
        public readonly List<EnhancedScrollerCellView> cells = new List<EnhancedScrollerCellView>();

        public void ReloadData()
        {
            foreach (var cell in cells) Destroy(cell.gameObject);
            cells.Clear();
            float y = 0;
            for (int i = 0; i < Delegate.GetNumberOfCells(this); i++)
            {
                var cell = Delegate.GetCellView(this, i, i);
                cell.transform.SetParent(transform, false);
                cell.transform.localPosition = new Vector3(0, -y, 0);
                y += Delegate.GetCellViewSize(this, i);
                cells.Add(cell);
            }
        }

        /// <summary>Nothing is drawn, so there is nothing to scroll to.</summary>
        public void JumpToDataIndex(int dataIndex, float scrollerOffset, float cellOffset) { }

        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab) { return Instantiate(cellPrefab); }
    }
}

/*
 * Callback that receives the EnhancedScrollerCellView about to be recycled.
 */
namespace EnhancedUI.EnhancedScroller
{
	public delegate void CellViewWillRecycleDelegate (EnhancedScrollerCellView cellView);
}

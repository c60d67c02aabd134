/*
 * Callback that receives the cell view whose visibility in the scroller changed.
 */
namespace EnhancedUI.EnhancedScroller
{
	public delegate void CellViewVisibilityChangedDelegate (EnhancedScrollerCellView cellView);
}

/*
 * Snap callback that passes the scroller with both a cell index and a data index.
 */
namespace EnhancedUI.EnhancedScroller
{
	public delegate void ScrollerSnappedDelegate(EnhancedScroller scroller, int cellIndex, int dataIndex);
}

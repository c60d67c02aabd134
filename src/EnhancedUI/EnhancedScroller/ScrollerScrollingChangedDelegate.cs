/*
 * Callback that passes the scroller and whether it is now scrolling.
 */
namespace EnhancedUI.EnhancedScroller
{
	public delegate void ScrollerScrollingChangedDelegate(EnhancedScroller scroller, bool scrolling);
}

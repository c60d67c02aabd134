/*
 * Callback that passes the scroller and whether a tween is now running.
 */
namespace EnhancedUI.EnhancedScroller
{
	public delegate void ScrollerTweeningChangedDelegate(EnhancedScroller scroller, bool tweening);
}

/*
 * Three status-bar handling options for Chartboost, valued zero, one and two.
 */
namespace ChartboostSDK
{
	public enum CBStatusBarBehavior
	{
		Ignore,
		RespectButtons,
		Respect
	}
}

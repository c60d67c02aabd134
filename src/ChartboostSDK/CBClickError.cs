/*
 * Lists the kinds of error a Chartboost click can report, numbered from zero.
 */
namespace ChartboostSDK
{
	public enum CBClickError
	{
		UriInvalid,
		UriUnrecognized,
		AgeGateFailure,
		Internal
	}
}

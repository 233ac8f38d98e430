/*
 * Names the kinds of click failure, each with a fixed integer value.
 */
namespace ChartboostSDK{
	public enum CBClickError {
		UriInvalid = 0,
		UriUnrecognized = 1,
		AgeGateFailure = 2,
		Internal = 3,
	}
}

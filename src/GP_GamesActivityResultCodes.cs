/// <summary>
/// Codes for google play games activity result codes.
/// </summary>
public enum GP_GamesActivityResultCodes {
	/// <summary>
	/// RESULT_OK is -1 as on Android. The service codes run consecutively from 10001 to 10008.
	/// </summary>
	RESULT_OK =   			   -1,
	RESULT_CANCELED =               0,
	RESULT_FIRST_USER =             1,
	RESULT_RECONNECT_REQUIRED =     10001,
	RESULT_SIGN_IN_FAILED =         10002,
	RESULT_LICENSE_FAILED =         10003,
	RESULT_APP_MISCONFIGURED =      10004,
	RESULT_LEFT_ROOM =              10005,
	RESULT_NETWORK_FAILURE =        10006,
	RESULT_SEND_REQUEST_FAILED =    10007,
	RESULT_INVALID_ROOM = 			10008
};

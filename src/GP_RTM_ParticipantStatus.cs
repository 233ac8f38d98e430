/// <summary>
/// Participant statuses of Google Play Real-Time Match
/// </summary>
public enum GP_RTM_ParticipantStatus
{
	/// <summary>
	/// Implicit values run from 0 to 6 in declaration order.
	/// </summary>
	STATUS_NOT_INVITED_YET,
	STATUS_INVITED,
	STATUS_JOINED,
	STATUS_DECLINED,
	STATUS_LEFT,
	STATUS_FINISHED,
	STATUS_UNRESPONSIVE
};

/// <summary>
/// Statuses of Google Play Real-Time Match
/// </summary>
public enum GP_RTM_RoomStatus
{
	/// <summary>
	/// The default variant is -1, so INVITING is 0 and ACTIVE is 3.
	/// </summary>
	ROOM_VARIANT_DEFAULT = -1,
	ROOM_STATUS_INVITING,
	ROOM_STATUS_AUTO_MATCHING,
	ROOM_STATUS_CONNECTING,
	ROOM_STATUS_ACTIVE
}

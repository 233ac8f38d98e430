/// <summary>
/// Types of RTM messages
/// </summary>
public enum GP_RTM_MessageType
{
	/// <summary>
	/// Reliable is 0 and Unreliable is 1, in declaration order.
	/// </summary>
	Reliable,
	Unreliable
};

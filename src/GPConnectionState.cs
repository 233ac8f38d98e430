/// <summary>
/// Representation of client's conection state
/// </summary>
public enum GPConnectionState
{
		  /// <summary>
		  /// UNCONFIGURED is 0, so a default value reads as unconfigured.
		  /// </summary>
		  STATE_UNCONFIGURED,
          STATE_DISCONNECTED,
          STATE_CONNECTING,
          STATE_CONNECTED
}

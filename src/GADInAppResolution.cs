/// <summary>
/// Represents resolution of in-app purchase
/// </summary>
public enum GADInAppResolution {
	/// <summary>
	/// Explicit values 0 to 3 stay fixed if the members are reordered.
	/// </summary>
	RESOLUTION_SUCCESS =   0,
	RESOLUTION_FAILURE =   1,
	RESOLUTION_INVALID_PRODUCT = 2,
	RESOLUTION_CANCELLED = 3
};

/// <summary>
/// Enumeration that represents size of banner(AdView)
/// </summary>
public enum GADBannerSize : int {
		/// <summary>
		/// Sizes start at 1, so the default 0 matches no banner size.
		/// </summary>
		BANNER = 1,
		SMART_BANNER = 2,
		FULL_BANNER = 3,
		LEADERBOARD = 4,
		MEDIUM_RECTANGLE = 5
};

/// <summary>
/// Time span for leaderboards
/// </summary>
public enum GPBoardTimeSpan
{
		/// <summary>
		/// Declared in reverse, so TODAY is 0, WEEK is 1 and ALL_TIME is 2.
		/// </summary>
		ALL_TIME = 2,
        WEEK = 1,
        TODAY = 0
}

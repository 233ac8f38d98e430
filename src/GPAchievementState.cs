/// <summary>
/// Variants of achievements states
/// </summary>
public enum GPAchievementState
{
		/// <summary>
		/// UNLOCKED is 0, REVEALED is 1 and HIDDEN is 2, in declaration order.
		/// </summary>
		STATE_UNLOCKED,
        STATE_REVEALED,
        STATE_HIDDEN
}

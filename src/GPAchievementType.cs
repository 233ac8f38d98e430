/// <summary>
/// Types of achievements
/// </summary>
public enum GPAchievementType
{
		/// <summary>
		/// STANDARD is 0 and INCREMENTAL is 1, in declaration order.
		/// </summary>
		TYPE_STANDARD,
        TYPE_INCREMENTAL
}

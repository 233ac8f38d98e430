/// <summary>
/// Represents the quest states
/// </summary>
public enum GP_QuestState {
	/// <summary>
	/// Values start at 1, so the default 0 matches no state.
	/// </summary>
	STATE_UPCOMING = 1,
	STATE_OPEN = 2,
	STATE_ACCEPTED = 3,
	STATE_COMPLETED = 4,
	STATE_EXPIRED = 5,  // completed prior to claim
	STATE_FAILED = 6    // expired without completion
};

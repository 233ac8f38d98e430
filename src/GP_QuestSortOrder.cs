/// <summary>
/// Sort orders for quests of Google Play Game Services
/// </summary>
public enum GP_QuestSortOrder {
	/// <summary>
	/// RECENTLY_UPDATED_FIRST is 0 and so is the default order.
	/// </summary>
	SORT_ORDER_RECENTLY_UPDATED_FIRST,
	SORT_ORDER_ENDING_SOON_FIRST
}

/// <summary>
///  Sort orders for matches
/// </summary>
public enum GP_TBM_MatchesSortOrder {
		/// <summary>
		/// MOST_RECENT_FIRST is 0 and so is the default order.
		/// </summary>
		SORT_ORDER_MOST_RECENT_FIRST,
		SORT_ORDER_SOCIAL_AGGREGATION
}

/// <summary>
/// Class represents statuses of Google Play Turn-Based MAtch
/// </summary>
public enum GP_TBM_MatchStatus
{
	/// <summary>
	/// Implicit values run from 0 to 4. Reordering the members changes the numbers.
	/// </summary>
	MATCH_STATUS_AUTO_MATCHING,
	
	MATCH_STATUS_ACTIVE,
	
	MATCH_STATUS_COMPLETE,
	
	MATCH_STATUS_EXPIRED,
	
	MATCH_STATUS_CANCELED
};

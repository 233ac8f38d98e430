/// <summary>
/// Turn states of a turn-based match, numbered implicitly from 0 to 3.
/// </summary>
public enum GP_TBM_MatchTurnStatus
{
	MATCH_TURN_STATUS_INVITED,
	
	MATCH_TURN_STATUS_MY_TURN,
	
	MATCH_TURN_STATUS_THEIR_TURN,
	
	MATCH_TURN_STATUS_COMPLETE
};

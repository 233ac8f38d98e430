/// <summary>
/// Lists tactic choices covering casting, summoning, minion support and nearby danger.
/// </summary>
public enum AITactics{
		ONLY_CASTING,
		ONLY_SUMMONING,
		CASTING_AND_SUMMONING,
		HELP_MINIONS,
		NEAR_DANGER
}

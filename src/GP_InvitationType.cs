/// <summary>
/// Types of invitations. Represents what sort of games the player is supposed to join
/// </summary>
public enum GP_InvitationType {
		/// <summary>
		/// REAL_TIME is 0 and TURN_BASED is 1, in declaration order.
		/// </summary>
		INVITATION_TYPE_REAL_TIME,     ///< real-time game
        INVITATION_TYPE_TURN_BASED     ///< turn-based game
}

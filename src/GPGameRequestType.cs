/// <summary>
/// Types of game requests
/// </summary>
public enum GPGameRequestType {	
		/// <summary>
		/// Values start at 1, so the default 0 matches no member.
		/// </summary>
		TYPE_GIFT = 1, // Request target is asking for a gift
       	TYPE_WISH = 2 // Request target is wishing for something
}

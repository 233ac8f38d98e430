/// <summary>
/// Gender to specify gender
/// </summary>
public enum GoogleGender{
 /// <summary>
 /// Unknown is 0, so an unset value reads as Unknown.
 /// </summary>
 Unknown,
 Male,
 Female
}

/// <summary>
/// Fade modes: in, out or both, either immediately or after a collision.
/// </summary>
public enum FadeInOutStatus{
	In,
	Out,
	InOut,
	In_OutAfterCollision,
	InAfterCollision,
	OutAfterCollision,
	InOutAfterCollision
}

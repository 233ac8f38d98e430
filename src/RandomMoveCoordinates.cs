/// <summary>
/// Representation of coordinates for Random Movemnt
/// </summary>
public enum RandomMoveCoordinates{
		/// <summary>
		/// None is 0, so a field left at its default selects None.
		/// </summary>
		None,
		XY,
		XZ,
		YZ,
		XYZ
}

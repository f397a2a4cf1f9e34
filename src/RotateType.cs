/// <summary>
/// Selects one rotation axis: X, Y or Z.
/// </summary>
public enum RotateType
{
	X,
	Y,
	Z,
}

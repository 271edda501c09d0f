/// <summary>
/// Which of an asset's content transforms to read: its "location", "rotation" or "scale".
/// </summary>
public enum ContenTransformType
{
	Location,
	Rotation,
	Scale
}

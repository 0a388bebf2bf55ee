/// <summary>
/// The ice cream tastes. Names are asset and save-data names, so they must not change.
/// </summary>
public enum TasteType
{
	Chocolate,
	Grape,
	Blueberry,
	Mango,
	Strawberry,
	Tea,
	Vanilla,
	Peach
}

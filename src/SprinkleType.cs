/// <summary>
/// Sprinkle kinds. Names are sprite names ("sprinkle" + lowercased name + index); Unity stores
/// the value as a number, so new kinds go at the end.
/// </summary>
public enum SprinkleType
{
	Chocolate1,
	Chocolate2
}

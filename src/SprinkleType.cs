public enum SprinkleType
{
	Chocolate1,
	Chocolate2
}

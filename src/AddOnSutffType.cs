public enum AddOnSutffType
{
	None,
	Chocolate,
	Cookie
}

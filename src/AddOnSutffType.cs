/// <summary>
/// Add-on pieces for the blender. Names are asset and save-data names; None is a real value with
/// its own texture for empty add-on slots.
/// </summary>
public enum AddOnSutffType
{
	None,
	Chocolate,
	Cookie
}

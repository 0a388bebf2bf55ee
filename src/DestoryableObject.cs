/// <summary>
/// Marker for objects that an ObjectDestroier may destroy.
/// </summary>
public interface DestoryableObject
{
}

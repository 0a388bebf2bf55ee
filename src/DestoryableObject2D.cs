/// <summary>
/// Implemented by objects that expose a parameterless DestroyByDestroier method.
/// </summary>
public interface DestoryableObject2D {
	void DestroyByDestroier();
}

/// <summary>
/// Holds a controller id, layer, state and tag hashes, and the current MecanimEvent.
/// </summary>
public struct EventContext {
    public int         controllerId;
    public int         layer;
    public int         stateHash;
    public int         tagHash;
    public MecanimEvent current;
}

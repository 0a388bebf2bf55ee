/*
 * A scene singleton that passes sky colour requests to a child BackGroundSky. It also starts or
 * stops the child sprinkle emitter that matches a given SprinkleType. The first instance to wake
 * takes the static slot and clears it when destroyed. Child components are looked up in Start, so
 * calls must come after that.
 */
using UnityEngine;

/// <summary>
/// 頭上的天空
/// </summary>
public class IcecreamSkyController : MonoBehaviour
{
    static IcecreamSkyController instance;
    public static IcecreamSkyController Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    BackGroundSky sky;

    BackGroundSprinkleEmitter[] emitters;

    void Start()
    {
        sky = GetComponentInChildren<BackGroundSky>();
        emitters = GetComponentsInChildren<BackGroundSprinkleEmitter>();
    }

    public void SetSkyColor(Color color)
    {
        sky.SetSkyColor(color);
    }

    public void StartEmitSprinlkes(SprinkleType type)
    {
        BackGroundSprinkleEmitter emitter = GetEmitterByType(type);
        emitter.StartEmit();
    }

    public void StopEmitSprinlkes(SprinkleType type)
    {
        BackGroundSprinkleEmitter emitter = GetEmitterByType(type);
        emitter.StopEmit();
    }

    BackGroundSprinkleEmitter GetEmitterByType(SprinkleType type)
    {
        BackGroundSprinkleEmitter emitter = null;
        // A linear search that returns the first child emitter of the requested type, or null if
        // no child has it.
        foreach (BackGroundSprinkleEmitter p in emitters)
        {
            if (p.Type == type)
            {
                emitter = p;
                break;
            }
        }
        return emitter;
    }
}

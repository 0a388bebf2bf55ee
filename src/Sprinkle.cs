/*
 * A pooled sprinkle that shows a random sprite and keeps its collider off for 0.3 s after
 * Initialize. When it touches an ice cream ball, it sticks to it half the time and plays a
 * throttled sound. Touching a RecyclePlane hides and deactivates it.
 */
using System;
using UnityEngine;

public class Sprinkle : MonoBehaviour
{		
  private tk2dSprite sprite;

  private string soundEffectName;

  private void OnTriggerEnter(Collider col)
  {
    if (col.GetComponent<RecyclePlane>() != null)
    {
      Recycle();
    }

    IcecreamBallTouchReceiver receiver = col.transform.GetComponent<IcecreamBallTouchReceiver>();
    if (TryAttachTo(receiver))
    {
      if (enableSound)
      {
        IcecreamSoundEffectHelper.PlayEffectSoundInShop(soundEffectName, SoundEffectType.Sprinkle);
        enableSound = false;
        Invoke("EnableSound", 0.2f);
      }

      transform.parent = col.transform;
      rigidbody.isKinematic = true;
      collider.enabled = false;

      // return this sprinkle to object pooler
      ObjectsPoolerScript.current.AddToQueue(gameObject);
    }
  }

  /// <summary>
  /// Static, so every sprinkle shares it: after one sprinkle plays the sound, all sprinkles stay
  /// silent for 0.2 s.
  /// </summary>
  private static bool enableSound = true;
  private void EnableSound()
  {
    enableSound = true;
  }

  private void OnDestroy()
  {
    // A pending EnableSound dies with this sprinkle, so the shared flag is set back here.
    enableSound = true;
  }

  private bool TryAttachTo(IcecreamBallTouchReceiver ball)
  {
    bool attached = false;
    if (ball != null)
    {
      // A missing receiver never attaches; otherwise there is a 50% chance.
      attached = UnityEngine.Random.Range(0f, 1f) < 0.5f;
    }

    return attached;
  }

  public void Initialize(SprinkleType catogory, string soundEffectName)
  {
    this.soundEffectName = soundEffectName;
    sprite = GetComponentInChildren<tk2dSprite>();

    int spriteIndex = 4; // sprinkle1RandomInt
    if (catogory == SprinkleType.Chocolate1 || catogory == SprinkleType.Chocolate2)
    {
      spriteIndex = 3; // sprinkle2RandomInt
    }

    // The integer Random.Range excludes its upper bound. For Chocolate1 the name is
    // "sprinklechocolate1" followed by 1 or 2; other types get a suffix from 1 to 3.
    string spriteName = "sprinkle" + catogory.ToString().ToLower() + UnityEngine.Random.Range(1, spriteIndex);
    sprite.spriteId = sprite.GetSpriteIdByName(spriteName);
    sprite.renderer.enabled = true;
    collider.enabled = false;
    // Drawn in queue 3005, in front of queue-3000 objects, until EnableCollider drops it back to
    // 3000.
    sprite.renderer.material.renderQueue = 3005;
    Invoke("EnableCollider", 0.3f);
  }

  private void EnableCollider()
  {
    collider.enabled = true;
    sprite.renderer.material.renderQueue = 3000;
  }

  public void Recycle()
  {
    // Velocity is reset so a reused sprinkle starts at rest.
    rigidbody.velocity = Vector3.zero;
    sprite.renderer.enabled = false;

    gameObject.SetActive(false);
  }
}

/*
 * Forwards an animation event's string to the EventReceiver component on a configured receiver
 * object, and does nothing when that object has none.
 */
using UnityEngine;

// Animation Event接收器
public class AnimationEventReceiver : MonoBehaviour {

    // Animation Event接收器，使用時須指定Animation Event的呼叫端（receiver）與對應Script的物件
    [SerializeField]
    private GameObject receiver;
    
    // 接收到Animation Event
    private void OnAnimationEvent (string eventName) {
        var eventReceiver = receiver.GetComponent(typeof(EventReceiver)) as EventReceiver;
        if(eventReceiver != null) {
            eventReceiver.OnAnimationEvent(eventName);
        }
    }
}

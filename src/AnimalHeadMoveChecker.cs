/*
 * Watches the finger while it is held and gates head following on its speed. Movement is measured
 * in screen heights, averaged over the last four frames. A speed below 0.5 turns the sibling
 * AnimalHeadMoveHelper's mouseSpeedTrigger on after 0.15 seconds. Faster movement, or lifting the
 * finger, turns it off after 0.3 seconds. Update starts checking on touch down, measures speed on
 * every held frame and stops on touch up.
 */
using System.Collections.Generic;
using UnityEngine;

// 用來偵測手指的移動速度,偵測到手指停止時,再將角色頭部的擬眼開啟
public class AnimalHeadMoveChecker : MonoBehaviour {

    /// <summary>
    /// Parallel sliding windows of at most recordCount entries; the same index holds one frame's
    /// distance and that frame's deltaTime.
    /// </summary>
    private List<float> distanceList = new List<float>();
    
    private List<float> timeList = new List<float>();
    
    private int recordCount = 4;
    
    /// <summary>
    /// Previous touch position divided by Screen.height, so distances are in screen heights
    /// regardless of resolution.
    /// </summary>
    private Vector3 oldPosition;

    // 手指速度
    private float speed = 0f;

    private AnimalHeadMoveHelper headHelper;
    
    // 是否開始偵測
    private bool checking = false;

    private void Start() {
        headHelper = GetComponent<AnimalHeadMoveHelper>();
    }

    private void Update() {

        // 是否開始偵測
        if (!checking && InputChecker.GetTouchDown()) {
            StartChecking();
        }

        // 是否停止偵測
        if (checking && InputChecker.GetTouchUp()) {
            StopChecking();
        }

        // 偵測中...
        if (checking) {
            
            // 偵測手指的移動速度
            CheckSpeed();

            // 如果手指移動的速度過慢,則開啟頭部擬真追蹤功能
            if (MoveSlow()) {
                TryEnableHeadFollow();
            }
            else {
                TryDisableHeadFollow();
            }
        }
    }

    /// <summary>
    /// 開始偵測
    /// </summary>
    private void StartChecking() {
        checking = true;
        ResetSpeedStatistics();
    }

    /// <summary>
    /// 停止偵測
    /// </summary>
    private void StopChecking() {
        checking = false;
        TryDisableHeadFollow();
    }

    /// <summary>
    /// 嘗試觸發開啟頭部擬真追蹤功能
    /// </summary>
    private void TryEnableHeadFollow() {
        // 若正在準備關閉頭部追蹤功能的時候,則先取消關閉功能
        if (!IsInvoking("EnableHeadFollow")) {
            CancelInvoke("DisableHeadFollow"); // 取消關閉動作

            // 延遲0.15秒開啟擬真功能
            Invoke("EnableHeadFollow", 0.15f);
        }
    }

    /// <summary>
    /// 嘗試關閉頭部擬真追蹤功能
    /// </summary>
    private void TryDisableHeadFollow() {
        // While a disable is already pending, further fast frames leave it untouched, so the 0.3
        // second delay counts from the first fast frame. Any pending enable is cancelled so that
        // the newer request wins.
        if (!IsInvoking("DisableHeadFollow")) {
            CancelInvoke("EnableHeadFollow"); // 取消觸發開啟動作
            Invoke("DisableHeadFollow", 0.3f);
        }
    }

    /// <summary>
    /// 開啟擬真
    /// </summary>
    private void EnableHeadFollow() {
        headHelper.mouseSpeedTrigger = true;
    }

    /// <summary>
    /// 關閉擬真
    /// </summary>
    private void DisableHeadFollow() {
        headHelper.mouseSpeedTrigger = false;
    }

    /// <summary>
    /// 檢查手指移動的速度是否過慢
    /// </summary>
    /// <returns></returns>
    private bool MoveSlow() {
        bool slow = false;
        // Speed is in screen heights per second. For example, four frames covering 0.1 in 0.2
        // seconds give exactly 0.5, which is not slow.
        if (speed < 0.5f) {
            slow = true;
        }

        return slow;
    }

    /// <summary>
    /// 計算手指的移動速度
    /// </summary>
    private void CheckSpeed() {
        Record();
        float distance = 0;
        float time = 0;
        
        for(int i = 0; i < distanceList.Count; i++) {
            distance += distanceList[i];
            time += timeList[i];
        }
        
        // Speed is only recomputed once the window holds four samples. Until then it keeps the 0
        // set on reset, so the first frames after touch down count as slow.
        if (time > 0 && distanceList.Count == recordCount) {
            speed = distance / time;
        }

        // Updated after Record so that next frame's distance is measured from this frame's touch
        // point.
        oldPosition = InputChecker.GetTouchPosition() / Screen.height;
    }

    /// <summary>
    /// 紀錄螢幕觸控軌跡
    /// </summary>
    private void Record() {
        if(distanceList.Count >= recordCount) {
            distanceList.RemoveAt(0);
        }
        distanceList.Add(Vector3.Distance(InputChecker.GetTouchPosition() / Screen.height, oldPosition));

        if(timeList.Count >= recordCount) {
            timeList.RemoveAt(0);
        }
        timeList.Add(Time.deltaTime);
    }

    /// <summary>
    /// 重設偵測螢幕觸控軌跡的變數
    /// </summary>
    private void ResetSpeedStatistics() {
        distanceList.Clear();
        timeList.Clear();
        speed = 0;
        // Seeds the previous position with the current touch so the first recorded distance is not
        // taken from a stale point.
        oldPosition = InputChecker.GetTouchPosition() / Screen.height;
    }
}

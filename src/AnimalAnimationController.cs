/*
 * Wraps an Animator so callers can trigger named layer-0 states by cross-fading, with each request
 * raising OnAnimationStart. Update must be called by the owner every frame. It re-rolls the
 * Animator's "random" float about once a second and runs the countdown for leaning. The lean
 * methods instantly play a foot clip and slide the object's local X with LeanTween. When the wait
 * ends, they set blend-layer weights (1 for left, 2 for right, neither for back), return to Idle
 * and raise OnLeanFinish. While a lean is in progress, ordinary CrossFade requests are ignored.
 */
using UnityEngine;

/// <summary>
/// 控制角色動畫的類別
/// </summary>
public class AnimalAnimationController
{

    private Animator animator;

    // 動畫開始時的事件
    public event AnimalAnimationHandler OnAnimationStart;
    public delegate void AnimalAnimationHandler();
    
    public event AnimalAnimationHandler OnLeanFinish;
    
    /// <summary>
    /// True from the start of any lean method until ChangeToLayer finishes. It blocks CrossFade and
    /// is the only state in which PlayLeanAnimation acts.
    /// </summary>
    private bool leaning;
    /// <summary>
    /// Layer to weight fully once the wait ends: 0 leaves both lean layers at zero, 1 is left, 2 is
    /// right.
    /// </summary>
    private int targetLayer;
    private bool enableRandomAnimation = true;
    /// <summary>
    /// Starts at 0, so the first Update sets a random value immediately.
    /// </summary>
    private float changeRandomTime;

    public AnimalAnimationController(Animator animator) {
        this.animator = animator;
        animator.SetBool("licklip", false);
    }
    
    public void Update () {
        if (enableRandomAnimation) {
            ChangeRandomValue();
        }
        
        if (waiting) {
            CountDown();
        }
    }
    
    // 改變亂數數值
    private void ChangeRandomValue() {
        if (changeRandomTime <= 0) {
            // After a roll the timer restarts at one second. At 60 fps it counts down for about 60
            // frames before the next roll.
            changeRandomTime = 1;
            
            // 呼叫Animator改變亂數
            float random = UnityEngine.Random.Range(0f, 1f);
            animator.SetFloat("random", random);
            
        }
        else {
            changeRandomTime -= UnityEngine.Time.deltaTime;
        }
    }
    
    // 關閉亂數動畫
    public void DisableRandomAnimation() {
        enableRandomAnimation = false;
        
        // Pins the parameter at the top of its 0 to 1 range, since Update no longer rolls it.
        animator.SetFloat("random", 1f);
    }

    // 以固定fade時間播放特定名稱的動畫
    private void CrossFade(string name, float transitionTime = 0.3f) {
        if(animator != null) {
            // Requests made during a lean are dropped silently and raise no OnAnimationStart.
            if(!leaning) {
                // 播放動畫
                animator.CrossFade(name, transitionTime, 0, 0.1f);
                
                // 如果有註冊動畫開始事件，呼叫
                if(OnAnimationStart != null) {
                    OnAnimationStart();
                }
            }
        }
    }
    
    // 檢查是否正在播放指定名稱的動畫
    private bool IsPlaying(string name) {
        // Checks both the current and the next state on layer 0, so a state still being
        // transitioned into counts as playing.
        AnimatorStateInfo currentState = animator.GetCurrentAnimatorStateInfo(0);
        AnimatorStateInfo nextState = animator.GetNextAnimatorStateInfo(0);

        return currentState.IsName(name) || nextState.IsName(name);
    }

    // 播放讚嘆1動畫
    public void Amazing(int index) {
        if(IsPlaying("Idle")) {
            // Only plays from Idle; for example, index 2 cross-fades to "Amazing2".
            string animationName = "Amazing" + index;
            CrossFade(animationName);
        }
    }
    
    // 播放吃東西動畫
    public void Eat() {
        // 一定比例會下一個開心表情
        bool happy = UnityEngine.Random.Range(0f, 1f) < 0.8f? true: false;
        // Roughly 80% of calls set happy to true; the Animator reads it when Chew plays.
        animator.SetBool("happy", happy);

        // 播放動畫
        CrossFade("Chew");
    }
    
    // 播放待機動畫
    public void Idle() {
        // 播放待機動畫
        CrossFade("Idle");
    }
    
    // 播放舔嘴唇動畫
    public void LickLips(bool burp) {
        // 播放舔嘴唇動畫
        animator.SetBool("licklip", true);
        animator.SetBool("burp", burp);
        CrossFade("Lick");
    }
    
    // 播放傷心動畫
    public void Sad() {
        // 播放傷心動畫
        CrossFade("Sad");
    }
    
    // 播放揮手再見動畫
    public void Byebye() {
        // 播放揮手再見動畫
        CrossFade("Byebye");
    }
    
    // 播放付錢動畫
    public void Pay()
    {
        CrossFade("Pay");
    }
    
    // 播放揮手打招呼動畫
    public void Hello() {
        CrossFade("Hello");
    }
    
    // 播放走路動畫
    public void Walk() {
        CrossFade("Walk");
    }
    
    // 播放轉身動畫
    public void Turn() {
        CrossFade("Turn");
    }
    
    // 播放看到冰淇淋球的動畫
    public void SeeFirstBall() {
        CrossFade("FirstBall");
    }
    
    // 播放跳躍動畫
    public void Jump() {
        CrossFade("Jump");
    }
    
    // 播放歡呼動畫
    public void Cheer() {
        // Calls the Animator directly, so Cheer plays even during a lean, uses a 0.1 transition
        // and raises no OnAnimationStart.
        animator.CrossFade("Cheer", 0.1f);
    }
    
    public void LeanToLeft(float distance) {
        leaning = true;
        
        PlayLeanAnimation("LeanLeft");
                
        // 等待，讓腳先准备好
        Wait(0.733f);
        LeanTween.moveLocalX(animator.gameObject, distance, 0.733f);
        
        targetLayer = 1;
    }
    
    public void LeanToRight(float distance) {
        leaning = true;
        
        PlayLeanAnimation("LeanRight");
        
        // 等待，讓腳先准备好
        Wait(0.733f);
        LeanTween.moveLocalX(animator.gameObject, distance, 0.733f);
        
        targetLayer = 2;
    }
    
    public void LeanBack() {
        // A layer 1 weight above zero is read as a left lean; any other state plays the right-side
        // recovery clip.
        leaning = true;

        // 先播放对应方向的复原动画
        if (animator.GetLayerWeight(1) > 0) {
            // 目前正在往左歪
            PlayLeanAnimation("LeftBack");
        } else {
            // 目前正在往右歪
            PlayLeanAnimation("RightBack");
        }
        
        targetLayer = 0;
        
        // 等待，讓腳先准备好
        Wait(0.933f);
        LeanTween.moveLocalX(animator.gameObject, 0, 0.933f);
    }
    
    // 暫時不執行Update，中斷指定秒數再繼續做倒數計時
    private float countDown;
    private bool waiting;
    private void Wait(float time) {
        countDown = time;
        waiting = true;
    }

    // 進行倒數
    private void CountDown() {
        // Counts down until the value goes negative. For example, 0.733 at 60 fps takes about 44
        // frames, and one more frame runs ChangeToLayer.
        if (countDown >= 0) {
            countDown -= UnityEngine.Time.deltaTime;
        }
        else {
            waiting = false;
            
            // 腳部動畫等待結束，設定Mecanim混合層權重
            ChangeToLayer();
        }
    }

    // 設定Mecanim混合層權重
    private void ChangeToLayer() {
        // Both lean layers are cleared first so at most one is ever weighted; a targetLayer of 0
        // leaves both at zero.
        animator.SetLayerWeight(1, 0);
        animator.SetLayerWeight(2, 0);

        if (targetLayer == 1) {
            animator.SetLayerWeight(1, 1);
        } else if (targetLayer == 2) {
            animator.SetLayerWeight(2, 1);
        }
        
        // 返回默認動畫
        PlayLeanAnimation("Idle");
        
        // 歪頭結束
        leaning = false;

        // Idle was requested before leaning was cleared, because PlayLeanAnimation only acts while
        // leaning is true. Listeners therefore see leaning already false.
        if(OnLeanFinish != null) {
            OnLeanFinish();
        }
    }
    
    // 播放歪頭時的腳部動畫
    private void PlayLeanAnimation(string name) {
        if(animator != null) {
            if(leaning) {
                // A zero duration switches the foot pose instantly instead of blending.
                animator.CrossFade(name, 0);
            }
        }
    }
}

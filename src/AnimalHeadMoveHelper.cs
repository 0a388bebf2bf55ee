/*
 * Each LateUpdate, which runs after the Animator has posed the bones, turns the head and eye bones
 * toward one of three goals. These are the finger's hit point on the touch panel, a target
 * transform, or back to the animated pose. Every frame first restores the rotations stored last
 * frame, then turns by at most speed × deltaTime and clamps to a maximum angle, then stores the
 * result. This lets the turn build up smoothly over the animation. Initialize seeds the stored
 * rotations and touch panel and enables following. animalAllowHeadMove and mouseSpeedTrigger are
 * external gates on following.
 */
using UnityEngine;

// 提供角色頭部以及眼球的控制功能
public class AnimalHeadMoveHelper : MonoBehaviour {
    
    // 頭部以及眼球動畫的觸發區域
    [SerializeField]
    private Collider touchPanel;
    
    // 頭部骨架
    [SerializeField]
    private Transform headBone;
    
    // 左眼骨架
    [SerializeField]
    private Transform leftEyeBone;
    
    // 右眼骨架
    [SerializeField]
    private Transform rightEyeBone;
    
    // 角色的正方向
    [SerializeField]
    private Transform referenceForward;
    
    /// <summary>
    /// Turn rate in radians per second, used as the RotateTowards step. The default of 1 is about
    /// 57 degrees per second.
    /// </summary>
    [SerializeField]
    private float headSpeed = 1;
    
    [SerializeField]
    private float headOffsetAngle = 0;
    
    /// <summary>
    /// Largest angle in degrees, as returned by Vector3.Angle, between the head and its animated
    /// forward for this frame.
    /// </summary>
    [SerializeField]
    private float maxHeadAngle = 90;
    
    /// <summary>
    /// Eye turn rate in radians per second.
    /// </summary>
    [SerializeField]
    private float eyesSpeed = 3;
    
    /// <summary>
    /// Largest angle in degrees between an eye and the head's current forward, so eye limits move
    /// with the head.
    /// </summary>
    [SerializeField]
    private float maxEyeAngle = 90;
    
    /// <summary>
    /// When false, only the eyes turn.
    /// </summary>
    [SerializeField]
    private bool  canHeadMove = true;
    
    [HideInInspector]
    public bool animalAllowHeadMove = true;
    
    /// <summary>
    /// Finger following only runs while this is true; AnimalHeadMoveChecker toggles it according to
    /// finger speed.
    /// </summary>
    [HideInInspector]
    public bool mouseSpeedTrigger = true;
    
    /// <summary>
    /// Angle in radians between the head bone's forward and referenceForward, set in Start.
    /// </summary>
    private float modifyAngle = 0;

    /// <summary>
    /// Camera used to turn the mouse position into a ray. It is Camera.main from Start unless
    /// SetOverrideCamera replaces it.
    /// </summary>
    private Camera overrideCamera;
    
    private Vector3 mousePosition;

    private Vector3 frontDir;

    /// <summary>
    /// Head rotation applied last frame, restored before each turn so the Animator's pose does not
    /// undo the progress made.
    /// </summary>
    private Quaternion oldRotation;
    
    private Vector3 modifyVec = Vector3.zero;
    
    /// <summary>
    /// Animated forwards captured at the top of LateUpdate, before any override. They serve as the
    /// return direction in MoveBack and the clamp reference for the head.
    /// </summary>
    private Vector3 headBackDir;
    private Vector3 leftEyeBackDir;
    private Vector3 rightEyeBackDir;

    private bool isMoving;

    private Quaternion oldLeftEyeRotation;
    private Quaternion oldRightEyeRotation;
    
    /// <summary>
    /// Enables finger following; target looking is controlled separately by lookAtTarget.
    /// </summary>
    private bool start;
    
    // 看著這個Transform=>決定角色脖子、眼睛的朝向
    private Transform target;
    
    // true=看著Target，false=不看Target
    private bool lookAtTarget;
    
	private void Start() {
		// 初始化
		overrideCamera = Camera.main;

        if(referenceForward != null) {
            // Converts degrees to radians; for example, 30 degrees becomes about 0.524.
            modifyAngle = Vector3.Angle(headBone.forward, referenceForward.forward) / 180 * Mathf.PI;
            // In the head's local space this is cos(angle)·headForward − referenceForward. For
            // unit vectors it is perpendicular to the head's forward and has length sin(angle).
            // HeadTurnTorwards turns it back to world space every frame, so it follows the head.
            modifyVec = headBone.InverseTransformDirection(headBone.forward) * Mathf.Cos(modifyAngle) - headBone.InverseTransformDirection(referenceForward.forward);
        }
	}

    public void Initialize(Collider touchPanel) {
        start = true;
        
        lookAtTarget = false;
        target = null;

        oldRotation = headBone.rotation;
        
        oldLeftEyeRotation = leftEyeBone.rotation;
        oldRightEyeRotation = rightEyeBone.rotation;
        
        this.touchPanel = touchPanel;
    }
    
    // 開始追蹤手指
    public void StartFollow() {
        start = true;
    }
    
    // 停止追蹤手指
    public void StopFollow() {
        start = false;
    }
    
    // 開始看著指定對象
    public void StartLookAtTarget(Transform target) {
        this.target = target;
        
        lookAtTarget = true;
    }
    
    // 結束看指定對象
    public void StopLookAtTarget() {
        lookAtTarget = false;
    }
    
    // 是否正在看著指定對象
    public bool IsLookAtTarget() {
        return lookAtTarget;
    }
    
    // 設定指定的攝影機
    public void SetOverrideCamera(Camera camera) {
        overrideCamera = camera;
    }

	private void LateUpdate () {
        
        // 目前方向
        headBackDir = headBone.forward;
        leftEyeBackDir = leftEyeBone.forward;
        rightEyeBackDir = rightEyeBone.forward;
        
        // 頭部與眼球追蹤手指
		if (start && !lookAtTarget) {
            
            // 手指在螢幕上而且是正常的觸控
            if(UnityEngine.Input.GetMouseButton(0) && animalAllowHeadMove && mouseSpeedTrigger ) {
				// Finger following needs mouse button 0 held and both external gates true;
				// otherwise the bones ease back.
				FollowMouse();
			}
            
            // 手指離開螢幕或是手指移動太快時讓頭回正
			else {
				MoveBack();
			}
		}
        
        // 頭部與眼球追蹤手指，而且看著指定對象
        else if(start && lookAtTarget) {
			
            // 手指在螢幕上而且眼睛可以跟隨手指而不會因為速度過快而關閉眼睛
			if (UnityEngine.Input.GetMouseButton(0) && animalAllowHeadMove && mouseSpeedTrigger) {
				FollowMouse();
			}
            
            // 手指離開螢幕，可是指定對象存在
            else if(target != null && animalAllowHeadMove) {
				// When the finger is not being followed, a set target takes over, provided head
				// movement is allowed.
				LookAtTarget();
			}
            
            // 手指離開螢幕且指定對象不存在
            else {
				MoveBack();
			}
		}
        
        // 只有看著指定對象，不追蹤手指
        else if(!start && lookAtTarget && target != null) {

            // 指定對象存在
			if (target != null) {
				// Without finger following, only a non-null target moves the bones; otherwise they
				// keep the pose the Animator gives them.
				LookAtTarget();
			}
		}
	}

    /// <summary>
    /// 向目標方向看去
    /// </summary>
    private void LookAtTarget() {
        // 還原頭部與眼球的座標
        headBone.rotation = oldRotation;
        leftEyeBone.rotation = oldLeftEyeRotation;
        rightEyeBone.rotation = oldRightEyeRotation;
        
        // 更改「是否正在移動中」
        if (!isMoving) {
            isMoving = true;
        }
        
        // 如果頭部可以跟著移動, 則讓角色的頭部轉向目標方向
        if (canHeadMove) {
        	// The turn methods take a world point and subtract each bone's position themselves.
        	HeadTurnTorwards(target.position);
        }
        // 角色的左眼轉向目標方向
        LeftEyeTurnTorwards(target.position);
        // 角色的右眼轉向目標方向
        RightEyeTurnTorwards(target.position);
        
        //　更新目前座標
        oldRotation = headBone.rotation;
        oldLeftEyeRotation = leftEyeBone.rotation;
        oldRightEyeRotation = rightEyeBone.rotation;
    }
    
    /// <summary>
    /// 讓頭部與眼球看著手指
    /// </summary>
    private void FollowMouse() {
        // 還原頭部、左眼、右眼的位置
        headBone.rotation = oldRotation;
		leftEyeBone.rotation = oldLeftEyeRotation;
        rightEyeBone.rotation = oldRightEyeRotation;
        
        // 更改「是否正在移動中」
        if (!isMoving) {
        	isMoving = true;
        }
		
        // 找目前游標位置，以攝影機到游標的方向作為看的方向
        Vector3 direction = GetMouseDirection();
        
        // 如果頭部可以跟著移動, 則讓角色的頭部轉向目標方向
        if (canHeadMove) {
        	// GetMouseDirection returns a world point, either the panel hit or the camera
        	// position, rather than a direction.
        	HeadTurnTorwards(direction);
        }
        // 角色的左眼轉向目標方向
        LeftEyeTurnTorwards(direction);
        // 角色的右眼轉向目標方向
        RightEyeTurnTorwards(direction);
        
        //　更新目前座標
        oldRotation = headBone.rotation;
        oldLeftEyeRotation = leftEyeBone.rotation;
        oldRightEyeRotation = rightEyeBone.rotation;
    }
    
    /// <summary>
    /// 將角色的頭部與眼球朝向目標方向進行轉動
    /// </summary>
    private void MoveBack() {
        
        // 恢復旋轉前的位置
        headBone.rotation = oldRotation;
        leftEyeBone.rotation = oldLeftEyeRotation;
        rightEyeBone.rotation = oldRightEyeRotation;
        
        if (canHeadMove) {
            // A point one unit along the animated forward, so the bones turn back toward the pose
            // at their limited speed instead of snapping.
            HeadTurnTorwards(headBackDir + headBone.position);
        }
        LeftEyeTurnTorwards(leftEyeBackDir + leftEyeBone.position);    
        RightEyeTurnTorwards(rightEyeBackDir + rightEyeBone.position);
        
        //　更新目前方向
        oldRotation = headBone.rotation;
        oldLeftEyeRotation = leftEyeBone.rotation;
        oldRightEyeRotation = rightEyeBone.rotation; 
    }

    /// <summary>
    /// 角色的頭部看著目標方向
    /// </summary>
    /// <param name="target">目標方向</param>
    private void HeadTurnTorwards(Vector3 target) {

        // 如果有設定角色的正方向轉換物件
        if (referenceForward != null) {
            // 將修正向量轉換成世界座標
            Vector3 transformVector = headBone.TransformDirection(modifyVec);

            // 目標與頭部骨頭之間的向量
            Vector3 directionDistance = target - headBone.position;

            // 依照距離調整修正向量的長度
            transformVector = directionDistance.magnitude * Mathf.Tan(modifyAngle) * transformVector.normalized;

            // 修正目標座標
            target = target + transformVector;
        }

        // 計算旋轉後的向量
        Vector3 newDirection = GetHeadRotateDirection(target - headBone.position);

        // 若目標角度在最大旋轉角度內限制
        if ((Vector3.Angle(newDirection, headBackDir) < maxHeadAngle) 
            ) {
        }
        // 太遠就靠近 
        else {
            // Outside the limit, the direction is pulled back toward this frame's animated
            // forward.
            newDirection = HeadRotateAngleLimit(newDirection);
        }

        // 面朝目標座標
        newDirection = newDirection + headBone.position;
        
        // 頭部面朝將要轉的座標
        headBone.LookAt(newDirection);
    }
    
    /// <summary>
    /// 角色的左眼看著目標方向
    /// </summary>
    /// <param name="target">目標方向</param>
    private void LeftEyeTurnTorwards(Vector3 target) {
        
        // 轉動後所面對的方向
        Vector3 newDirection;

        //計算旋轉後的向量
        newDirection = GetLeftEyesRotateDirection(target - leftEyeBone.position);
        

        // Measured against the head's forward after its turn this frame, so the eyes are limited
        // relative to the head.
        if (Vector3.Angle(newDirection, headBone.forward) < maxEyeAngle) {
            leftEyeBone.LookAt(newDirection + leftEyeBone.position);
        }
        else {
            leftEyeBone.LookAt(EyeRotateAngleLimit(newDirection, headBone.forward) + leftEyeBone.position);
        }
    }
    
    /// <summary>
    /// 角色的右眼看著目標方向
    /// </summary>
    /// <param name="target">目標方向</param>
    private void RightEyeTurnTorwards(Vector3 target) {
        // "面對的方向" = 目標位置 - 右眼骨骼位置
        Vector3 lookingDirection = GetRightEyesRotateDirection(target - rightEyeBone.position);
        
        // 當看向目標位置所轉的角度不超過右眼可以轉動的最大範圍
        if (Vector3.Angle(lookingDirection, headBone.forward) < maxEyeAngle) {
            //將右眼朝向指定的方向
            rightEyeBone.LookAt(lookingDirection + rightEyeBone.position);
        }
        else {
            //　讓右眼朝向屬於角色右眼可以看向的方位當中，最接近目標範圍的方向
            rightEyeBone.LookAt(EyeRotateAngleLimit(lookingDirection, headBone.forward) + rightEyeBone.position);
        }
    }
    
    /// <summary>
    /// 頭部轉動的角度限制
    /// </summary>   
    private Vector3 HeadRotateAngleLimit(Vector3 targetDir) {
        float clampAngle = Vector3.Angle(targetDir, headBackDir);
        // Only reached when the angle is at least maxHeadAngle, so the fraction is at most 1. For
        // example, a max of 90 with a target at 120 degrees gives 0.75. Because Lerp is linear on
        // vectors, the resulting angle is only close to the limit.
        return Vector3.Lerp(headBackDir, targetDir, maxHeadAngle / clampAngle);
    }
    
    /// <summary>
    /// 眼球轉動的角度限制
    /// </summary>   
    private Vector3 EyeRotateAngleLimit(Vector3 targetDir, Vector3 backDir) {
        float clampAngle = Vector3.Angle(targetDir, backDir);
        return Vector3.Lerp(backDir, targetDir, maxEyeAngle / clampAngle);
    }

    /// <summary>
    /// 取得滑鼠指向的位置與方向
    /// </summary>
    private Vector3 GetMouseDirection() {
        
        Ray ray = overrideCamera.ScreenPointToRay(UnityEngine.Input.mousePosition);
        // Casts up to 50 units against the "raycastreceiver" layer. RaycastAll is used so that
        // other colliders on that layer do not hide the touch panel.
        RaycastHit[] hits = Physics.RaycastAll(ray, 50.0f, 1 << LayerMask.NameToLayer("raycastreceiver"));
        
        foreach(RaycastHit hit in hits) {
            if(hit.collider == touchPanel) {
                // Only a hit on the touch panel counts; hits on other colliders are skipped.
                return hit.point;
            }
        }
        
        // 如果沒有點到遊戲範圍則視為一直看著攝影機
        return overrideCamera.transform.position;
    }

    // 計算法向量
    private Vector3 CaculateNormalVector(Vector3 frontDir, Vector3 newDir) {
        Vector3 normalDir;
        normalDir.x = (frontDir.y * newDir.z) - (newDir.y * frontDir.z);
        normalDir.y = (frontDir.z * newDir.x) - (newDir.z * frontDir.x);
        normalDir.z = (frontDir.x * newDir.y) - (newDir.x * frontDir.y);

        return normalDir;
    }

    /// <summary>
    /// 讓角色的頭部轉動指定的度數
    /// </summary>
    /// <param name="direction">指定的目標方向</param>
    private Vector3 GetHeadRotateDirection(Vector3 direction) {
        float step = headSpeed * Time.deltaTime;
        // Turns at most step radians from the current forward. A magnitude delta of 0 keeps the
        // forward's length. For example, headSpeed 1 at 60 fps gives about 0.95 degrees per frame.
        return Vector3.RotateTowards(headBone.forward, direction, step, 0.0f);
    }
    
    /// <summary>
    /// 讓角色的左眼轉動指定的度數
    /// </summary>
    /// <param name="direction">指定的目標方向</param>
    private Vector3 GetLeftEyesRotateDirection(Vector3 direction) {
        float step = eyesSpeed * Time.deltaTime;
        return Vector3.RotateTowards(leftEyeBone.forward, direction, step, 0.0f);
    }
    
    /// <summary>
    /// 讓角色的右眼轉動指定的度數
    /// </summary>
    /// <param name="direction">指定的目標方向</param>
    private Vector3 GetRightEyesRotateDirection(Vector3 direction) {
        float step = eyesSpeed * Time.deltaTime;
        return Vector3.RotateTowards(rightEyeBone.forward, direction, step, 0.0f);
    }
}

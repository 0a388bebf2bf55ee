/*
 * A scene singleton that exposes waypoint transforms and the eye-follow collider through static
 * getters. It also decides which way the animal should lean. It does this by casting rays from the
 * ice cream camera toward three checker points and testing whether ice cream ball touch receivers
 * block them. The static methods dereference instance, so they need a live helper that has run
 * Awake.
 */
using UnityEngine;

// 提供角色動畫路徑的輔助類別
public class AnimalWayPointHelper : MonoBehaviour {

    // 不同Z值需要設定
    [SerializeField]
    private float[] zValues;

    [SerializeField]
    private Transform animalInitPosition;
	
	// 在冰淇淋上窗戶位置
    [SerializeField]
    private Transform[] windowPositions;

    // 在結帳窗戶位置
    [SerializeField]
	private Transform purchaseWindowPosition;

    // 在下車離開位置
    [SerializeField]
    private Transform animalLeavePosition;

    [SerializeField]
    private Transform nearPurchaseWindowPosition;
    
    [SerializeField]
    private Collider eyeFollowCollider;
    
    [SerializeField]
    private Transform[] leanChecker;

    /// <summary>
    /// The first Awake claims the slot, and later copies destroy their own GameObject. OnDestroy
    /// clears the slot only when this object holds it.
    /// </summary>
    private static AnimalWayPointHelper instance;
    private void Awake() {
        
        // 實作singleton, 找指定店家的定義角色移動路徑的物件
        if (instance == null) {
            instance = this;
        }
        else {
            Destroy(gameObject);
        }
    }
    
    private void OnDestroy() {
        if (instance == this) {
            instance = null;
        }
    }

	// 設定角色的Z值
    static public void SetPosition(AnimalType type) {
        
        // Moves the whole helper object, so every child waypoint shifts with the new z. zValues is
        // indexed by the enum's integer value and needs an entry for each AnimalType used.
        Vector3 vec = instance.transform.position;
        vec.z = instance.zValues[(int)type];
        instance.transform.position = vec;
    }
    
    // 取得角色出現的位置
    static public Transform GetAnimalInitPosition() {
        return instance.animalInitPosition;
    }
    
    // 以編號取得窗戶位置
    static public Vector3 GetWindowPosition(int sightId) {
        Vector3 vec = Vector3.zero;

        // An out-of-range id returns Vector3.zero, the world origin, rather than throwing.
        if (sightId >= 0 && sightId < instance.windowPositions.Length) {
            vec = instance.windowPositions[sightId].position;
        }

        return vec;
    }
    
    // 取得結帳窗戶位置
    static public Vector3 GetPurchaseWindowPosition() {
        return instance.purchaseWindowPosition.position;
    }
    
    // 取得角色離開位置
    static public Vector3 GetAnimalLeavePosition() {
        return instance.animalLeavePosition.position;
    }
    
    // 排隊位置
    static public Vector3 GetNearPurchaseWindowPosition() {
        return instance.nearPurchaseWindowPosition.position;
    }
    
    static public Collider GetEyeFollowPanel() {
        return instance.eyeFollowCollider;
    }
    
    static public AnimalLeanPosition CheckLeanPosition() {
        AnimalLeanPosition position = AnimalLeanPosition.Normal;

        bool centerCovered = CenterCovered();
        bool leftCovered = LeftCovered();
        bool rightCovered = RightCovered();

        // With the center clear the result is Normal. With the center blocked and the left clear,
        // it is Left, or Right half the time if the right is also clear. With both center and left
        // blocked, it is Right if the right is clear, otherwise Normal.
        if (centerCovered) {
            if (!leftCovered) {
                position = AnimalLeanPosition.Left;
                
                // 如果右邊沒有被擋住,有50%的機率會往右歪
                if(!rightCovered && (Random.Range(0f, 1f) < 0.5f)) {
                    position = AnimalLeanPosition.Right;
                }
            }
            else {
                if (!rightCovered) {
                    position = AnimalLeanPosition.Right;
                }
            }
        }

        return position;
    }

    static private bool CenterCovered() {
        return RaycastAt(0);
    }

    static private bool LeftCovered() {
        return RaycastAt(1);
    }

    static private bool RightCovered() {
        return RaycastAt(2);
    }

    static private bool RaycastAt(int index) {

        bool hitSomething = false;

        // Checker 0 is the center, 1 the left and 2 the right. The ray runs from the camera toward
        // that checker, and the Ray constructor normalizes the direction.
        Ray ray = new Ray(IcecreamHelper.Instance.IcecreamCamera.transform.position, instance.leanChecker[index].transform.position - IcecreamHelper.Instance.IcecreamCamera.transform.position);
        // Looks up to 50 units on the "touchpanel" layer. A hit counts only if its collider has an
        // IcecreamBallTouchReceiver.
        RaycastHit[] hits = Physics.RaycastAll(ray, 50.0f, 1 << LayerMask.NameToLayer("touchpanel"));
        foreach(RaycastHit hit in hits) {
            if(hit.collider.GetComponent<IcecreamBallTouchReceiver>() != null) {
                hitSomething = true;
                break;
            }
        }
        return hitSomething;
    }
}

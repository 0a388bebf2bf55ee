using UnityEngine;

/// <summary>
/// 게임의 각 단계를 표현하는 클래스.
/// 각 스텝은 하나의 GameObject 로 표현됨.
/// 씬 종료, 씬 시작전에는 아무 일도 안하고 대기 상태로 들어감.
/// </summary>
public abstract class GameScene : MonoBehaviour
{
    [SerializeField]
    protected Camera startCamera = null;

    [SerializeField]
    private SceneType		sceneType;

    protected virtual void OnDestroy()
    {
        // Unregisters on destroy to pair with the registration in Awake, so the manager does not
        // keep dead scenes.
        SceneStepManager.RemoveScene(this);
    }

    /// <summary>
    /// 씬에 필요한 각종 오브젝트 수동 할당 및 초기화를 진행함.
    /// </summary>
    public abstract void InitializeScene();

    /// <summary>
    /// 실제 씬에서 실행될 내용들.
    /// </summary>
    public abstract void StartScene();

    // Reserved virtual function for descendent
    public virtual void OnUIButtonTouch(UIButtonType type) { }

    public Camera GetStartCamera()
    {
		// Falls back to the main camera when no start camera is assigned; the result can still be
		// null.
		return startCamera != null ? startCamera : Camera.main;
    }

    public SceneType GetSceneType()
    {
		return this.sceneType;
    }

    /// <summary>
    /// Registration happens in Awake, before any Start, so scenes can be looked up by type from the
    /// first frame.
    /// </summary>
    protected virtual void Awake()
    {
        SceneStepManager.RegisterScene(this);
    }
	
}

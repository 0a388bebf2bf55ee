using UnityEngine;

/// <summary>
/// The customer: walks to the shop window, watches the ice cream being built, eats it, pays at the
/// cash register's window and leaves. IcecreamAnimalManager creates it and the scenes drive it.
/// </summary>
public class IcecreamAnimal : MonoBehaviour {

	// Set on each prefab, so the instance knows which animal it is.
	[SerializeField]
	private AnimalType type;

	// Units per second.
	[SerializeField]
	private float walkSpeed = 2f;

	// How far the model moves aside when balls cover it; facing the shop, its local x points to the
	// screen's left.
	[SerializeField]
	private float leanDistance = 0.5f;

	// Seconds from the start of an animation to what follows it.
	private const float LickTime = 1.5f;
	private const float BurpTime = 1.5f;
	private const float PayTime = 1f;
	private const float ByebyeTime = 1.5f;
	// Balls settle or vanish before the cover is checked again.
	private const float LeanCheckDelay = 1f;

	private AnimalAnimationController animationController;
	private AnimalHeadMoveHelper headMoveHelper;
	private AnimalEffectHelper effectHelper;
	private IcecreamAnimalPointHelper pointHelper;
	private AnimalClothData clothData;

	// Facing the shop, as it was spawned; it faces where it walks on the way.
	private Quaternion frontRotation;
	private bool walking;
	private Vector3 destination;
	private System.Action onArrive;

	private bool firstBallSeen;
	private bool lickWhenStraight;

	private AnimalLeanPosition leanPosition = AnimalLeanPosition.Normal;
	private AnimalLeanPosition targetLeanPosition = AnimalLeanPosition.Normal;
	private bool leaning;

	public IcecreamAnimalPointHelper PointHelper { get { return pointHelper; } }
	public AnimalType Type { get { return type; } }
	public AnimalClothData ClothData { get { return clothData; } }

	/// <summary>
	/// Without data the clothes are chosen at random; with data the animal wears the given ones again.
	/// </summary>
	public void Initialize(AnimalData data) {
		pointHelper = GetComponentInChildren<IcecreamAnimalPointHelper>();

		IcecreamAnimalClothHelper clothHelper = GetComponentInChildren<IcecreamAnimalClothHelper>();
		if (data == null) {
			clothData = clothHelper.RandomlyChooseCloth();
		}
		else {
			clothData = data.clothData;
			clothHelper.RefreshCloth(clothData);
		}

		animationController = new AnimalAnimationController(GetComponentInChildren<Animator>());
		animationController.OnLeanFinish += HandleOnLeanFinish;

		effectHelper = GetComponentInChildren<AnimalEffectHelper>();
		effectHelper.Initialize(this);

		headMoveHelper = GetComponentInChildren<AnimalHeadMoveHelper>();
		headMoveHelper.Initialize(AnimalWayPointHelper.GetEyeFollowPanel());

		frontRotation = transform.rotation;

		Icecream.Instance.OnBallBuild += HandleOnBallBuild;
		Icecream.Instance.OnBallWasted += HandleOnBallWasted;
		Icecream.Instance.OnBallRelease += HandleOnBallRelease;
		Icecream.Instance.OnBallEaten += HandleOnBallEaten;
	}

	private void OnDestroy() {
		// The ice cream outlives the animal.
		if (Icecream.Instance != null) {
			Icecream.Instance.OnBallBuild -= HandleOnBallBuild;
			Icecream.Instance.OnBallWasted -= HandleOnBallWasted;
			Icecream.Instance.OnBallRelease -= HandleOnBallRelease;
			Icecream.Instance.OnBallEaten -= HandleOnBallEaten;
		}
	}

	private void Update() {
		animationController.Update();

		if (walking) {
			Walk();
		}
		else {
			UpdateLean();

			if (lickWhenStraight && !leaning && leanPosition == AnimalLeanPosition.Normal) {
				lickWhenStraight = false;
				LickLips();
			}
		}
	}

	/// <summary>
	/// Kept in IcecreamAnimalManager too, so an animal spawned later for this ice cream leans the same way.
	/// </summary>
	public void SetTargetLeanPosition(AnimalLeanPosition position) {
		targetLeanPosition = position;
		IcecreamAnimalManager.leanPosition = position;
	}

	public void DisableEyeFollow() {
		headMoveHelper.StopFollow();
		headMoveHelper.StopLookAtTarget();
	}

	public void ReadyToEatIcecream() {
		animationController.DisableRandomAnimation();
		animationController.Cheer();
	}

	/// <summary>
	/// Stands straight, licks its lips and burps, then ends EatIcecreamScene.
	/// </summary>
	public void FinishEatingIcecream() {
		CancelInvoke("CheckLean");
		SetTargetLeanPosition(AnimalLeanPosition.Normal);
		lickWhenStraight = true;
	}

	public void WalkToShop() {
		WalkTo(AnimalWayPointHelper.GetWindowPosition(CameraDrag.Instance.currentSightNum), animationController.Hello);
	}

	public void MoveToPurchaseWindow() {
		WalkTo(AnimalWayPointHelper.GetPurchaseWindowPosition(), Pay);
	}

	/// <summary>
	/// An animal still farther off than the queue spot steps in from there, so it does not keep the
	/// cash register waiting.
	/// </summary>
	public void TryMoveToNearPruchaseWindowPosition() {
		Vector3 window = AnimalWayPointHelper.GetPurchaseWindowPosition();
		Vector3 near = AnimalWayPointHelper.GetNearPurchaseWindowPosition();

		if (walking && Vector3.Distance(transform.position, window) > Vector3.Distance(near, window)) {
			transform.position = near;
			WalkTo(window, Pay);
		}
	}

	public void Leave() {
		animationController.Byebye();
		Invoke("WalkAway", ByebyeTime);
	}

	private void WalkAway() {
		WalkTo(AnimalWayPointHelper.GetAnimalLeavePosition(), RestartIcecreamFlow);
	}

	private void RestartIcecreamFlow() {
		CashRegisterScene scene = SceneStepManager.GetSceneByType(SceneType.CashRegisterScene) as CashRegisterScene;
		scene.RestartIcecreamFlow();
	}

	private void WalkTo(Vector3 position, System.Action arrive) {
		destination = position;
		onArrive = arrive;
		walking = true;

		Vector3 lookPosition = position;
		lookPosition.y = transform.position.y;
		if (lookPosition != transform.position) {
			transform.LookAt(lookPosition);
		}

		animationController.Walk();
	}

	private void Walk() {
		Vector3 offset = destination - transform.position;
		float step = walkSpeed * Time.deltaTime;

		if (offset.magnitude > step) {
			transform.position += offset.normalized * step;
			return;
		}

		transform.position = destination;
		transform.rotation = frontRotation;
		walking = false;
		onArrive();
	}

	private void Pay() {
		animationController.Pay();
		Invoke("GiveMoney", PayTime);
	}

	private void GiveMoney() {
		CashRegisterScene scene = SceneStepManager.GetSceneByType(SceneType.CashRegisterScene) as CashRegisterScene;
		scene.OnAnimalPay();
	}

	private void LickLips() {
		animationController.LickLips(true);
		Invoke("Burp", LickTime);
	}

	/// <summary>
	/// The splash takes one of the ice cream's taste colours.
	/// </summary>
	private void Burp() {
		Color[] colors = Icecream.Instance.GetColors();
		if (colors.Length > 0) {
			BurpHelper.Instance.ShowBurpSplash(colors[Random.Range(0, colors.Length)]);
		}
		Invoke("EatIcecreamDone", BurpTime);
	}

	private void EatIcecreamDone() {
		EatIcecreamScene scene = SceneStepManager.GetSceneByType(SceneType.EatIcecreamScene) as EatIcecreamScene;
		scene.EatIcecreamSceneDone();
	}

	private void HandleOnBallBuild() {
		ScheduleLeanCheck();

		// On the way in it keeps walking; the first ball it sees from the window is the "first" one.
		if (walking) {
			return;
		}

		if (!firstBallSeen) {
			firstBallSeen = true;
			animationController.SeeFirstBall();
		}
		else {
			animationController.Amazing(Random.Range(1, 3));
		}
	}

	private void HandleOnBallWasted() {
		ScheduleLeanCheck();

		if (!walking) {
			animationController.Sad();
		}
	}

	private void HandleOnBallRelease(IcecreamBall ball) {
		headMoveHelper.StartLookAtTarget(ball.EyeFollowObject);
	}

	private void HandleOnBallEaten(IcecreamBall ball) {
		ScheduleLeanCheck();

		animationController.Eat();
		effectHelper.ShowEatEffect();
	}

	private void ScheduleLeanCheck() {
		CancelInvoke("CheckLean");
		Invoke("CheckLean", LeanCheckDelay);
	}

	private void CheckLean() {
		SetTargetLeanPosition(AnimalWayPointHelper.CheckLeanPosition());
	}

	/// <summary>
	/// One lean at a time, only while standing at a window: back to the middle first, then aside.
	/// </summary>
	private void UpdateLean() {
		if (leaning || leanPosition == targetLeanPosition) {
			return;
		}

		leaning = true;

		if (leanPosition != AnimalLeanPosition.Normal) {
			animationController.LeanBack();
			leanPosition = AnimalLeanPosition.Normal;
		}
		else if (targetLeanPosition == AnimalLeanPosition.Left) {
			animationController.LeanToLeft(leanDistance);
			leanPosition = AnimalLeanPosition.Left;
		}
		else {
			animationController.LeanToRight(-leanDistance);
			leanPosition = AnimalLeanPosition.Right;
		}
	}

	private void HandleOnLeanFinish() {
		leaning = false;
	}
}

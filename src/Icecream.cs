/*
 * Persistent singleton that tracks one cone from building to eating. SetIcecreamBall adds each
 * ball's price and its distinct tastes and raises OnBallBuild. EnableEating switches the
 * colliders, balls, decorations and syrups into eating mode. Eaten or fallen balls are reported
 * back through OnIcecreamBallEaten and OnIcecreamBallFall. When a cone that had balls runs out of
 * them, IcecreamEaten stores the price, resets state and slides the cone off screen, but only
 * while the current scene is an EatIcecreamScene. GetColors hands out the collected taste colors
 * once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Icecream : MonoBehaviour 
{
	[SerializeField] private Transform syrupParent;

	[SerializeField] private Collider2D coneCollider;
	[SerializeField] private Collider2D coneEatCollider;
	
	public delegate void IcecreamHandler();
	public delegate void IcecreamEatHandler(IcecreamBall ball);
	public event IcecreamHandler OnBallBuild;
	public event IcecreamHandler OnBallWasted;
	public event IcecreamEatHandler OnBallRelease;
	public event IcecreamEatHandler OnBallEaten;

	public static Icecream Instance {get; private set;}
	public Transform SyrupParent { get {return syrupParent;}}
	public bool IcecreamMade {get {return icecreamMade;}}

	private bool icecreamMade;
	private bool awaitingFirstBite;
	private int price;

	List<TasteType> tasteTypeList = new List<TasteType>();

	/// <summary>
	/// The first instance survives scene loads; any later copy destroys its own game object.
	/// </summary>
	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Clears Instance only when it points here, so a duplicate destroyed in Awake does not unset
	/// the survivor.
	/// </summary>
	void OnDestroy()
	{
		if (Instance == this)
			Instance = null;
	}

	void Start()
	{
		ResetIcecream();
	}
	
	/// <summary>
	/// Setting awaitingFirstBite back to true lets the next cone's first bite schedule ball physics
	/// again; the static ball and decoration registries are reset along with the fields.
	/// </summary>
	void ResetIcecream()
	{
		price = 0;
		icecreamMade = false;
		awaitingFirstBite = true;
		IcecreamBall.ResetBallInstances();
		IcecreamDecoration.ResetDecorationQueue();
	}

	public void Initialize()
	{
		coneCollider.isTrigger = true;
		coneEatCollider.enabled = false;

		transform.parent = IcecreamHelper.Instance.transform;

		// The cone is moved off screen only while it has no balls, so re-initializing a built cone
		// keeps its position.
		if (!icecreamMade)
		{
			transform.localPosition = IcecreamHelper.Instance.IcecreamOffScreenPosition;
		}

		var scaleRelativeToCameras = GetComponentsInChildren<ScaleRelativeToCamera>();
		foreach (var item in scaleRelativeToCameras)
		{
			item.Initialize();
		}
	}

	public void RecordIcecreamData()
	{
		var scaleRelativeToCameras = GetComponentsInChildren<ScaleRelativeToCamera>();
		foreach (var item in scaleRelativeToCameras)
		{
			item.Stop();
		}
		
		// Undoes the reparenting done in Initialize.
		Instance.transform.parent = null;
	}
	
	public void SetIcecreamBall(int ballPrice, List<TasteType> tastes)
	{
		// The first ball marks the cone as made and shows the Done button in the make scene.
		if (!icecreamMade)
		{
			icecreamMade = true;
			
			var scene = SceneStepManager.GetSceneByType(SceneType.MakeIcecreamScene) as MakeIcecreamScene;
			if (scene != null)
				scene.ShowUIButtonDone();
		}

		if (OnBallBuild != null)
			OnBallBuild();
		
		// Prices accumulate per ball, so balls costing 3 and 5 give 8.
		price += ballPrice;
		RecordColorByType(tastes);
	}

	public void OnIcecreamBallRelease(IcecreamBall ball)
	{
		if (OnBallRelease != null)
			OnBallRelease(ball);
	}
	
	public void EnableEating()
	{
		coneCollider.isTrigger = false;
		coneEatCollider.enabled = true;

		var balls = IcecreamBall.GetIcecreamBalls();
		foreach (var ball in balls)
		{
			ball.EnableEat();
		}
		
		var decorations = GetComponentsInChildren<IcecreamDecoration>();
		foreach (var decoration in decorations)
		{
			decoration.collider.enabled = false;
		}
		
		var syrups = GetComponentsInChildren<SyrupMetaBall>();
		foreach (var syrup in syrups)
		{
			syrup.DisablePhysics();
		}
	}	


	public void OnIcecreamBallEaten(IcecreamBall ball)
	{
		// Only the first bite schedules EnableAllBallsPhysics, half a second later.
		if (awaitingFirstBite)
		{
			Invoke("EnableAllBallsPhysics", .5f);
			awaitingFirstBite = false;
		}

		if (OnBallEaten != null)
			OnBallEaten(ball);

		// Eating the last ball finishes the cone after one second, while a fall finishes it at
		// once.
		if (LastBall())
			Invoke("IcecreamEaten", 1f);
	}
	
	void EnableAllBallsPhysics()
	{
		var balls = IcecreamBall.GetIcecreamBalls();
		foreach (var ball in balls)
		{
			ball.EnablePhysicsForEat();
		}
	}

	public void OnIcecreamBallFall()
	{
		if (OnBallWasted != null)
			OnBallWasted();
		
		if (LastBall())
			IcecreamEaten();
	}
	
	/// <summary>
	/// True only when at least one ball was built and none remain, so an empty cone before building
	/// never counts as finished.
	/// </summary>
	bool LastBall()
	{
		if (icecreamMade && IcecreamBall.GetIcecreamBalls().Count == 0)
			return true;

		return false;
	}
	
	void IcecreamEaten()
	{
		// Outside an EatIcecreamScene nothing happens and price and state are kept.
		var currentScene = SceneStepManager.GetCurrentScene() as EatIcecreamScene;
		
		if (currentScene != null)
		{
			// Stops a pending delayed call, so the cone is not finished twice when a fall ends it
			// first.
			CancelInvoke("IcecreamEaten");

			IcecreamSaveDataManager.currentIcecreamPrice = price;
			ResetIcecream();
			MoveOut();

			currentScene.IcecreamEaten();
		}
	}

	public void MoveIn()
	{
		// Cancels running tweens so MoveIn and MoveOut do not fight over the position.
		LeanTween.cancel(gameObject);

		var eases = new LeanTweenParams();
	    eases.easeType = LeanTweenType.linear;
	    LeanTween.moveLocal(gameObject, IcecreamHelper.Instance.IcecreamInScreenPosition, 0.5f, eases.ToHash());
	}
	
	void MoveOut()
	{
		LeanTween.cancel(gameObject);

		var eases = new LeanTweenParams();
		eases.easeType = LeanTweenType.linear;
		LeanTween.moveLocal(gameObject, IcecreamHelper.Instance.IcecreamOffScreenPosition, 0.5f, eases.ToHash());
	}
	
	void RecordColorByType(List<TasteType> tastes)
	{
		foreach (var item in tastes)
		{
			// Duplicate tastes are skipped, and first-seen order is kept.
			if (!tasteTypeList.Contains(item))
				tasteTypeList.Add(item);
		}
	}
	
	public Color[] GetColors()
	{
		List<Color> colors = new List<Color>();
		
		foreach (var type in tasteTypeList)
		{
			colors.Add(IcecreamTextureHelper.GetTasteColor(type));
		}

		// Clearing makes the colors one-shot: a second call with no new balls returns an empty
		// array.
		tasteTypeList.Clear();

		return colors.ToArray();
	}
}

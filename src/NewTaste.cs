/*
 * Builds and shows a randomly styled ice-cream preview. Taste and add-on types are collected
 * through the public Add methods. ShowNewTasteModel then hides every child renderer, packs those
 * types with a random ball shape into a fresh IcecreamContainerData, textures each cached renderer
 * and tweens the object to unit scale. OnShowNewTasteDone is raised when the tween ends. Nothing
 * here clears the two lists, so each show uses every type added so far.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewTaste : MonoBehaviour {
	public delegate void NewTasteHandler ();
	public event NewTasteHandler OnShowNewTasteDone;

	public IcecreamContainerData data{ get; private set; }

	private Renderer[] ballRenderers;

	private List<TasteType> tasteTypes = new List<TasteType>();
	private List<AddOnSutffType> addOnTypes = new List<AddOnSutffType>();

	void Start () {
		// Renderers are cached once here, and RefreshNewTaste re-enables only this cached set.
		ballRenderers = GetComponentsInChildren<Renderer>();
		foreach (Renderer renderer in ballRenderers) {
			renderer.enabled = false;
		}
	}

	public void AddNewTasteType(TasteType type){
		tasteTypes.Add (type);
	}

	private TasteType[] GetTasteTypes(){
		return tasteTypes.ToArray ();
	}

	public void AddAddOnStuffType(AddOnSutffType type){
		addOnTypes.Add (type);
	}

	private AddOnSutffType[] GetAddOnStuffTypes(){
		return addOnTypes.ToArray();
	}

	public void ShowNewTasteModel(){
		HideAllRenderers ();
		RefreshNewTaste ();
		ScaleOut ();
	}

	private void HideAllRenderers(){
		Renderer[] renderers = GetComponentsInChildren<Renderer> ();
		foreach (Renderer renderer in renderers) {
			renderer.enabled = false;
		}
	}
		
	private void RefreshNewTaste(){
		data = new IcecreamContainerData ();
		data.containerId = IcecreamSaveDataManager.chosenContainerId;
		data.tasteTypes = GetTasteTypes ();
		data.addOnTypes = GetAddOnStuffTypes ();
		data.ballType = GenerateBallType ();
		data.ballCount = IcecreamSaveDataManager.MaxContainerBallCount;

		foreach(Renderer ballRenderer in ballRenderers){
			SetRendererTexture (ballRenderer);
		}

	}


	private void SetRendererTexture(Renderer ballRenderer){
		ballRenderer.enabled = true;

		ballRenderer.material.SetTexture ("_Channel", IcecreamTextureHelper.GetBallTypeTexture (data.ballType, data.tasteTypes.Length));
		TasteType[] types = data.tasteTypes;
		// At most three tastes fill _Texture1 to _Texture3, and any further tastes are ignored.
		for (int i = 0; i < types.Length && i < 3; i++) {

			ballRenderer.material.SetTexture ("_Texture" + (i + 1), IcecreamTextureHelper.GetIcecreamTexture (types [i]));

		}

		// With a single taste, _Texture2 repeats it, so tastes [A] set both _Texture1 and
		// _Texture2 to A.
		if (types.Length == 1) {
			ballRenderer.material.SetTexture ("_Texture2", IcecreamTextureHelper.GetIcecreamTexture (types [0]));
		}


		// All three add-on slots are always set. Slots past the list get the None texture, so two
		// add-ons leave _AddOn3 as None.
		for (int i = 0; i < 3; i++) {
			AddOnSutffType type = AddOnSutffType.None;
			if (i < data.addOnTypes.Length) {
				type = data.addOnTypes [i];
			}

			ballRenderer.material.SetTexture ("_AddOn" + (i + 1), IcecreamTextureHelper.GetAddOnStuffTexture (type));
		}

	}

	private IcecreamBallType GenerateBallType(){
		List<IcecreamBallType> ballTypes = new List<IcecreamBallType> ((IcecreamBallType[])System.Enum.GetValues (typeof(IcecreamBallType)));
		// Removing None lets the random pick land only on a real ball type, because the upper
		// bound of Range is exclusive for ints.
		ballTypes.Remove (IcecreamBallType.None);
		return ballTypes [UnityEngine.Random.Range (0, ballTypes.Count)];

	}


	private void ScaleOut(){
		LeanTweenParams animOption = new LeanTweenParams();
		// This string must match the name of OnScaleOutFinish below, or the completion event is
		// never raised.
		animOption.onComplete = "OnScaleOutFinish";

		animOption.easeType = LeanTweenType.easeOutBack;

		LeanTween.scale (gameObject, Vector3.one , 0.1f, animOption.ToHash());
	}

	public void ReceiveAnPiece(){

	}

	void OnScaleOutFinish(){
		if (OnShowNewTasteDone != null) {
			OnShowNewTasteDone ();
		}
	}
}

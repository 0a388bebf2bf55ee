// Level builder: the parents page (landscape or portrait). It replaces the intro level, so it has its own main
// camera; the page controller gets its settings toggles, close button and info text. Touchable objects: SoundToggle,
// MusicToggle, PromotionToggle, CloseButton.
using LorleMex.ParentsPage;
using LorleMex.ParentsPage.InfoPopUp;
using UnityEngine;

namespace Play
{
	public static class ParentsPageLevel
	{
		public static void Build(bool landscape)
		{
			Play.Build.Camera("ParentsPageCamera", null, new Vector3(0, 0, -10), Vector3.zero, true);
			GameObject page = Play.Build.Object("ParentsPage");

			// Landscape puts the three settings in a row, portrait in a column.
			CsParentsPageToggle sound = Toggle("SoundToggle", page, landscape ? new Vector3(-4, 1, 0) : new Vector3(0, 3, 0));
			CsParentsPageToggle music = Toggle("MusicToggle", page, new Vector3(0, 1, 0));
			CsParentsPageToggle promotion = Toggle("PromotionToggle", page, landscape ? new Vector3(4, 1, 0) : new Vector3(0, -1, 0));

			GameObject close = Play.Build.Object("CloseButton", page, landscape ? new Vector3(8.5f, 4.5f, 0) : new Vector3(3, 4.5f, 0));
			Play.Build.Box(close, new Vector3(1, 1, 0.2f));
			UnityInputDetectorBehaviour closeInput = close.AddComponent<UnityInputDetectorBehaviour>();

			GameObject info = Play.Build.Object("InfoPopUp", page, new Vector3(0, -3.5f, 0));
			CsInfoPopUpText infoText = Play.Build.Add<CsInfoPopUpText>(info,
				("textDetails", Text("TextDetails", info, Vector3.zero)),
				("textVcsVersion", Text("TextVcsVersion", info, new Vector3(0, -0.6f, 0))));

			Play.Build.Add<CsParentsPage>(page, ("soundToggle", sound), ("musicToggle", music), ("promotionToggle", promotion),
				("closeButton", closeInput), ("infoText", infoText));
		}

		static CsParentsPageToggle Toggle(string name, GameObject page, Vector3 position)
		{
			GameObject toggle = Play.Build.Object(name, page, position);
			Play.Build.Box(toggle, new Vector3(2, 1, 0.2f));
			toggle.AddComponent<UnityInputDetectorBehaviour>();
			GameObject onMark = Play.Build.Object("On", toggle, new Vector3(0, 0, -0.1f));
			return Play.Build.Add<CsParentsPageToggle>(toggle, ("onMark", onMark));
		}

		static TextMesh Text(string name, GameObject parent, Vector3 position)
		{
			GameObject text = Play.Build.Object(name, parent, position);
			TextMesh textMesh = text.AddComponent<TextMesh>();
			text.AddComponent<CsTextMeshController>();
			return textMesh;
		}
	}
}

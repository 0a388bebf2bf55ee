using UnityEngine;
using LorleMex.ParentsPage.InfoPopUp;

namespace LorleMex.ParentsPage
{
	/// <summary>
	/// The parents page level's controller: shows the app's settings from the connector, changes them through its
	/// setters, shows the platform and version text, and closes through the connector. The entry that opens the
	/// page hands the connector over first.
	/// </summary>
	public class CsParentsPage : MonoBehaviour
	{
		[SerializeField] private CsParentsPageToggle soundToggle;
		[SerializeField] private CsParentsPageToggle musicToggle;
		[SerializeField] private CsParentsPageToggle promotionToggle;
		[SerializeField] private UnityInputDetectorBehaviour closeButton;
		[SerializeField] private CsInfoPopUpText infoText;

		private static ICsConnector connector;

		public static void SetConnector(ICsConnector connector)
		{
			CsParentsPage.connector = connector;
		}

		void Start()
		{
			// Sound and music show only for apps that have those settings.
			if (connector.HasSoundSettings())
			{
				soundToggle.Initialize(connector.GetSoundEnabled(), connector.SetSoundEnabled);
				musicToggle.Initialize(connector.GetMusicEnabled(), connector.SetMusicEnabled);
			}
			else
			{
				soundToggle.gameObject.SetActive(false);
				musicToggle.gameObject.SetActive(false);
			}

			promotionToggle.Initialize(connector.GetShowPromotion(), connector.SetShowPromotion);
			infoText.Initialize();
			closeButton.OnTouch += OnCloseButtonTouch;
		}

		void OnCloseButtonTouch(UnityInputDetectorTouch touch)
		{
			if (!connector.IsApplicationBusy())
				connector.CloseParentsPage();
		}
	}
}

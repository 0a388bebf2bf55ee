/*
 * Reads platform data from PlatformChecker and fills two TextMesh fields, one with a dash-joined
 * version summary and one with the version-control string wrapped onto two lines. Initialize must
 * be called to show anything; it builds both strings before writing either.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LorleMex.ParentsPage.InfoPopUp
{
	public class CsInfoPopUpText : MonoBehaviour
	{
		[SerializeField] private TextMesh textDetails;
		[SerializeField] private TextMesh textVcsVersion;

		public void Initialize()
		{
			PlatformChecker.PlatformData platformData = PlatformChecker.GetData();

			string details = GetDetails(platformData);
			string formattedVcsVersion = GetFormattedVcsVersion(platformData.vcsVersion);

			SetText(textDetails, details);
			SetText(textVcsVersion, formattedVcsVersion);
		}

		private void SetText(TextMesh textMesh, string textString)
		{
			textMesh.text = textString;
			// Awake is called by hand after every text change, so each TextMesh object must carry
			// a CsTextMeshController or this call throws.
			textMesh.GetComponent<CsTextMeshController>().Awake();
		}

		private string GetDetails(PlatformChecker.PlatformData platformData)
		{
			string details = string.Empty;
			char divider = '-';
			// Each field gets a trailing '-', so the result reads like
			// "platform-unity-bundle-versionFile-1.11.14".
			details += platformData.deploymentPlatform.ToString() + divider;
			details += platformData.unityVersion + divider;
			details += platformData.bundleVersion + divider;
			details += platformData.versionFileVersion + divider;
			details += "1.11.14";

			return details;
		}

		private string GetFormattedVcsVersion(string vcsVersion)
		{
			const int numberOfCharBeforeBreak = 35;

			// A 50-character string becomes its first 35 characters, a newline, then the remaining
			// 15; strings of 35 or fewer are returned unchanged.
			if (vcsVersion.Length > numberOfCharBeforeBreak)
			{
				vcsVersion = vcsVersion.Substring(0, numberOfCharBeforeBreak) + "\n" + vcsVersion.Substring(numberOfCharBeforeBreak);
			}

			return vcsVersion;
		}
	}
}

using UnityEngine;

/// <summary>
/// Sits next to a TextMesh. Strings typed in the editor or kept in data files cannot hold a line
/// break, so they carry the two characters "\n"; the controller turns these into real breaks.
/// </summary>
public class CsTextMeshController : MonoBehaviour
{
	/// <summary>
	/// Public, so a script that assigns a new string can call it again.
	/// </summary>
	public void Awake()
	{
		TextMesh textMesh = GetComponent<TextMesh>();
		textMesh.text = textMesh.text.Replace("\\n", "\n");
	}
}

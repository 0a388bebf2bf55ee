using UnityEngine;

/// <summary>
/// Displays app FPS on screen.
/// </summary>
public class FrameRateDisplayer : MonoBehaviour
{
	#region member	
	// update interval ( sec )
	[SerializeField]
	private float	updateInterval;

	// fps text mesh
	private TextMesh	textMesh;

	// past time counter.
	private float	timeCounter;

	// one updateInterval fram count
	private int		frame;

	#endregion
	
	#region Predefine function
	
	void Start()
	{
		// This component also caps the app at 60 frames per second while it exists.
		Application.targetFrameRate = 60;
		textMesh = GetComponent<TextMesh>();
		frame = 0;
	}
	
	void Update()
	{
		frame++;

		// The average is over real time, so timeScale does not affect it. With 30 frames over 0.5
		// seconds the text shows 60.
		if (Time.realtimeSinceStartup > timeCounter + updateInterval)
		{
			textMesh.text = ((int)(frame / (Time.realtimeSinceStartup - timeCounter))).ToString();
			timeCounter = Time.realtimeSinceStartup;
			frame = 0;
		}

	}
	
	#endregion
}

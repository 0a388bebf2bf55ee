using UnityEngine;

/// <summary>
/// AutoFitScreen.
/// </summary>
public class AutoFitScreen : MonoBehaviour
{
    [SerializeField]
    private Vector2 positionInView;

    [SerializeField]
    private Camera overrideCamera = null;

    // Use this for initialization
    void Start()
    {
        // Runs once, so the position does not follow later resolution or camera changes.
        FitScreen();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Fits the screen.
    /// </summary>
    private void FitScreen()
    {
        // Find proper Camera..
        Camera fitCamera = Camera.main;
        // The Camera.main value is always overwritten: either the override or the object tagged
        // MainCamera is used.
        if (overrideCamera != null)
        {
            fitCamera = overrideCamera;
        }
        else
        {
            GameObject cameraObject = GameObject.FindGameObjectWithTag("MainCamera");
            fitCamera = cameraObject != null ? cameraObject.camera : null;
        }

        // Fit Object Position To Screen viewport..
        if (fitCamera != null)
        {
            // Keeps the object's current depth from the camera, so only its x and y move;
            // positionInView is in viewport units, 0 to 1 across the screen, e.g. (0.5, 0.5) is
            // the centre.
            Vector3 viewportPosition = new Vector3(positionInView.x, positionInView.y, fitCamera.WorldToViewportPoint(transform.position).z);
            transform.position = fitCamera.ViewportToWorldPoint(viewportPosition);
        }
        else
        {
            Debug.Log("AutoFitScreen: no camera found");
        }
    }
}

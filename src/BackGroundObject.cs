/*
 * Moves a spawned background object in a straight line to a destination with iTween, raises an
 * event when the move ends, and then destroys the object.
 */
using UnityEngine;

public class BackGroundObject : MonoBehaviour 
{
    [SerializeField]
    private float speed;

    /// <summary>
    /// BackGroundObjectGenerator divides the travel distance by this value to get the move time.
    /// </summary>
    public float Speed
    {
        get
        {
            return this.speed;
        }
    }

    public void Initialize(Vector3 destination, float time,Vector3 localEularAngle)
    {
        
        transform.localEulerAngles = localEularAngle;
        iTween.MoveTo(gameObject, iTween.Hash(
            "time", time,
            "position", destination,
            "easetype", iTween.EaseType.linear,
            "oncomplete", "OnMoveFinish"));
    }

    public delegate void BackGroundObjectHandler();
    public event BackGroundObjectHandler OnBackGroundAnimalDestroy;

    /// <summary>
    /// iTween calls this by the name given in the oncomplete entry; listeners run before the object
    /// is destroyed.
    /// </summary>
    void OnMoveFinish()
    {
        if (OnBackGroundAnimalDestroy != null)
        {
            OnBackGroundAnimalDestroy();
        }
        Destroy(gameObject);
    }
}

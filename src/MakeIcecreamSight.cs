/*
 * Marker whose x position CameraDrag uses as a snap point.
 */
using UnityEngine;

public class MakeIcecreamSight : MonoBehaviour {

    
}

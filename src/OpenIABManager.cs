using UnityEngine;

public class OpenIABManager : MonoBehaviour
{
	public static OpenIABManager Instance { get; private set; }
	public bool hasPurchase;
}

// Stand-in for the OpenIAB billing plug-in. Skeleton: declarations only.
using UnityEngine;

public class OpenIABEventManager : MonoBehaviour { }

using UnityEngine;
#if (UNITY_5 )
using UnityEngine.SceneManagement;
#endif

public enum UIButtonType {
	Home, Back, Done
}

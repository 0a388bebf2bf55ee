// Stand-in for UnityEngine.Events.UnityEvent: listeners that the host adds, called in order by Invoke.
// UnityEngine.UI and UnityEngine.SceneManagement are imported by the game but nothing from them is used.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	[Serializable]
	public class UnityEvent
	{
		[NonSerialized] readonly List<Action> listeners = new List<Action>();

		/// <summary>Host hook.</summary>
		public void AddListener(Action call) { listeners.Add(call); }

		public void Invoke()
		{
			foreach (Action a in listeners.ToArray()) a();
		}
	}
}

namespace UnityEngine.UI
{
	internal static class Namespace { }
}

namespace UnityEngine.SceneManagement
{
	internal static class Namespace { }
}

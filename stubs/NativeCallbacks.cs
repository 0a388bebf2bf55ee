// Stand-in for the native side of the ad plug-ins (Google Mobile Ads, SuperAwesome): their answers come back to
// Unity's main thread on a later frame, so the game gets them inside the frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

internal static class NativeCallbacks
{
	static readonly List<(int frame, Action action)> queue = new List<(int, Action)>();

	static NativeCallbacks() { Host.AddSystem(Run); }

	/// <summary>Runs the action in the frame loop of a later frame than the current one.</summary>
	internal static void Later(Action action) { queue.Add((Host.frameCount, action)); }

	static void Run(float deltaTime)
	{
		List<(int frame, Action action)> due = queue.FindAll(q => q.frame < Host.frameCount);
		queue.RemoveAll(q => q.frame < Host.frameCount);
		foreach ((int frame, Action action) q in due)
		{
			try { q.action(); }
			catch (Exception e) { Host.ReportException(e); }
		}
	}
}

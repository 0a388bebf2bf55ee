// Stand-in for the Unity engine's MonoBehaviour: messages by name (Awake, Start, Update, ... found by reflection,
// private ones too), Invoke by method name and coroutines, run by the host's frame loop (Host.Step).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal readonly List<PendingInvoke> invokes = new List<PendingInvoke>();

		internal sealed class PendingInvoke
		{
			internal string methodName;
			internal float time;
			internal int frame;
		}

		public void Invoke(string methodName, float time)
		{
			invokes.Add(new PendingInvoke { methodName = methodName, time = Time.time + Math.Max(0, time), frame = Host.frameCount });
		}

		public void CancelInvoke() { invokes.Clear(); }
		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.methodName == methodName); }
		public bool IsInvoking(string methodName) { return invokes.Exists(i => i.methodName == methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = FindMethod(GetType(), methodName);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
			return Coroutine.Start(this, (IEnumerator)m.Invoke(this, args), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.methodName == methodName) c.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray()) c.Stop();
		}

		public static void print(object message) { Debug.Log(message); }

		static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>The method of that name declared on the type or a base type, whatever its access.</summary>
		internal static MethodInfo FindMethod(Type type, string methodName)
		{
			if (methodCache.TryGetValue((type, methodName), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == methodName && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters)
					{
						found = m;
						break;
					}
				}
				if (found != null) break;
			}
			methodCache[(type, methodName)] = found;
			return found;
		}

		/// <summary>Runs a message (engine or by-name) if the script has it; exceptions are reported and do not stop the frame.</summary>
		internal void CallMessage(string methodName, object value = null, bool hasValue = false)
		{
			MethodInfo m = FindMethod(GetType(), methodName);
			if (m == null) return;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				object v = hasValue ? value : null;
				Type pt = ps[0].ParameterType;
				if (v == null && pt.IsValueType) v = Activator.CreateInstance(pt);
				else if (v != null && !pt.IsInstanceOfType(v) && v is IConvertible && typeof(IConvertible).IsAssignableFrom(pt)) v = Convert.ChangeType(v, pt);
				args = new object[] { v };
			}
			try
			{
				object result = m.Invoke(this, args);
				if (result is IEnumerator routine) StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Host.ReportException(e);
			}
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A running coroutine: a stack of enumerators, resumed by the frame loop after Update.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal bool done;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		float waitUntil;
		int waitFrame;
		Coroutine waitingFor;
		AsyncOperation waitingOperation;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine { owner = owner, methodName = methodName };
			if (routine == null)
			{
				c.done = true;
				return c;
			}
			c.stack.Push(routine);
			owner.coroutines.Add(c);
			Host.coroutines.Add(c);
			c.Advance();
			return c;
		}

		internal void Stop()
		{
			done = true;
			owner.coroutines.Remove(this);
		}

		internal bool Ready()
		{
			if (done) return false;
			if (Host.frameCount <= waitFrame) return false;
			if (Time.time < waitUntil) return false;
			if (waitingFor != null && !waitingFor.done) return false;
			if (waitingOperation != null && !waitingOperation.isDone) return false;
			return true;
		}

		internal void Advance()
		{
			waitingFor = null;
			waitingOperation = null;
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Host.ReportException(e);
					Stop();
					return;
				}
				if (!moved)
				{
					stack.Pop();
					if (stack.Count == 0)
					{
						Stop();
						return;
					}
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested)
				{
					stack.Push(nested);
					continue;
				}
				waitFrame = Host.frameCount;
				waitUntil = 0;
				if (y is WaitForSeconds w) waitUntil = Time.time + w.seconds;
				else if (y is Coroutine c) waitingFor = c;
				else if (y is AsyncOperation op) waitingOperation = op;
				return;
			}
		}
	}
}

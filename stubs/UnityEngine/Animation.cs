// Stand-in for the Unity engine's animation and particles. Nothing moves on screen: a legacy Animation plays named
// clips over time at a speed (0 freezes) and sends each clip's events as messages when it passes them; an Animator
// keeps its parameters, layer weights and the state that CrossFade set (a state given a length returns to the default
// state after it); a ParticleSystem plays for its duration.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum QueueMode
	{
		CompleteOthers = 0,
		PlayNow = 2
	}

	public class AnimationClip : Object
	{
		internal float clipLength;
		internal bool clipLoops;
		internal readonly List<(float time, string function, object parameter)> events = new List<(float, string, object)>();

		/// <summary>Host hook: a clip of that name and length in seconds, looping or played once.</summary>
		public AnimationClip(string name, float length, bool loop)
		{
			this.name = name;
			clipLength = length;
			clipLoops = loop;
		}

		/// <summary>Host hook: at that time the clip sends a message of that name to its object's scripts.</summary>
		public void AddEvent(float time, string functionName, object parameter = null)
		{
			events.Add((time, functionName, parameter));
			events.Sort((a, b) => a.time.CompareTo(b.time));
		}
	}

	public class AnimationState
	{
		internal AnimationClip clip;
		internal bool playing;
		internal float stateTime;
		internal float stateSpeed = 1f;

		public bool enabled { get { return playing; } set { playing = value; } }
		public float speed { get { return stateSpeed; } set { stateSpeed = value; } }
		public float time { get { return stateTime; } set { stateTime = value; } }

		public float normalizedTime
		{
			get { return clip.clipLength > 0 ? stateTime / clip.clipLength : 1f; }
			set { stateTime = value * clip.clipLength; }
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		internal List<AnimationClip> clips = new List<AnimationClip>();
		[NonSerialized] Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		[NonSerialized] Queue<string> queued = new Queue<string>();

		/// <summary>The default clip that Play() plays; the host sets it.</summary>
		public AnimationClip clip { get; set; }

		/// <summary>Host hook: Unity plays the default clip when the object wakes.</summary>
		public bool playAutomatically { get; set; }

		/// <summary>Host hook: adds a clip under its own name.</summary>
		public void AddClip(AnimationClip clip)
		{
			clips.Add(clip);
			if (this.clip == null) this.clip = clip;
		}

		public AnimationState this[string name] { get { return State(name); } }

		/// <summary>The state of every clip, as foreach over an Animation gives.</summary>
		public IEnumerator GetEnumerator()
		{
			foreach (AnimationClip c in clips.ToArray()) yield return State(c.name);
		}

		AnimationState State(string name)
		{
			if (states.TryGetValue(name, out AnimationState s)) return s;
			AnimationClip c = clips.Find(x => x.name == name);
			if (c == null) return null;
			s = new AnimationState { clip = c };
			states[name] = s;
			return s;
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in states.Values)
					if (s.playing) return true;
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			return states.TryGetValue(name, out AnimationState s) && s.playing;
		}

		public bool Play() { return clip != null && Play(clip.name); }

		/// <summary>Stops the other clips and plays this one from the start.</summary>
		public bool Play(string name)
		{
			AnimationState s = State(name);
			if (s == null) return false;
			foreach (AnimationState other in states.Values) other.playing = false;
			queued.Clear();
			s.playing = true;
			s.stateTime = 0;
			FireEvents(s, -1f, 0f);
			return true;
		}

		public AnimationState PlayQueued(string name, QueueMode mode)
		{
			if (mode == QueueMode.PlayNow || !isPlaying)
			{
				Play(name);
				return State(name);
			}
			queued.Enqueue(name);
			return State(name);
		}

		public void Stop()
		{
			foreach (AnimationState s in states.Values)
			{
				s.playing = false;
				s.stateTime = 0;
			}
			queued.Clear();
		}

		/// <summary>Nothing is drawn, so sampling has nothing to apply.</summary>
		public void Sample() { }

		internal override bool HasEngineUpdate { get { return true; } }

		internal override void EngineUpdate(float deltaTime)
		{
			if (!awoken || !enabled) return;
			if (playAutomatically && clip != null && states.Count == 0) Play();
			foreach (AnimationState s in new List<AnimationState>(states.Values))
			{
				if (!s.playing || destroyed) continue;
				float from = s.stateTime;
				s.stateTime += deltaTime * s.stateSpeed;
				float len = s.clip.clipLength;
				if (s.clip.clipLoops && len > 0 && s.stateTime >= len)
				{
					FireEvents(s, from, len);
					s.stateTime %= len;
					FireEvents(s, -1f, s.stateTime);
				}
				else if (!s.clip.clipLoops && s.stateTime >= len)
				{
					s.stateTime = len;
					FireEvents(s, from, len);
					s.playing = false;
					if (queued.Count > 0 && !isPlaying) Play(queued.Dequeue());
				}
				else
				{
					FireEvents(s, from, s.stateTime);
				}
			}
		}

		/// <summary>Sends the events in (from, to] of the clip to this object's scripts.</summary>
		void FireEvents(AnimationState s, float from, float to)
		{
			foreach ((float time, string function, object parameter) e in s.clip.events.ToArray())
			{
				if (e.time > from && e.time <= to && s.playing && !destroyed)
					gameObject.SendMessage(e.function, e.parameter, e.parameter != null);
			}
		}
	}

	public struct AnimatorStateInfo
	{
		internal string stateName;
		public bool IsName(string name) { return stateName != null && (stateName == name || stateName.EndsWith("." + name)); }
	}

	public class Animator : Behaviour
	{
		[NonSerialized] Dictionary<string, object> parameters = new Dictionary<string, object>();
		[NonSerialized] Dictionary<int, float> layerWeights = new Dictionary<int, float>();
		[NonSerialized] Dictionary<int, string> current = new Dictionary<int, string>();
		[NonSerialized] Dictionary<int, (string state, float endTime)> next = new Dictionary<int, (string, float)>();
		[NonSerialized] Dictionary<int, float> since = new Dictionary<int, float>();
		// The controller's part, kept by Instantiate: each layer's default state and the states that play once.
		Dictionary<int, string> defaultStates = new Dictionary<int, string>();
		Dictionary<string, float> stateLengths = new Dictionary<string, float>();

		/// <summary>A copy made by Instantiate starts in the default states it was given.</summary>
		internal override void OnAdded() { current = new Dictionary<int, string>(defaultStates); }

		/// <summary>Host hook: the state a layer starts in.</summary>
		public void SetDefaultState(int layer, string state) { defaultStates[layer] = current[layer] = state; }

		/// <summary>Host hook: a state that plays once for that many seconds, then goes back to its layer's default state (an exit-time transition).</summary>
		public void SetStateLength(string state, float length) { stateLengths[state] = length; }

		public void CrossFade(string stateName, float transitionDuration) { CrossFade(stateName, transitionDuration, 0, 0f); }

		public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime)
		{
			if (layer < 0) layer = 0;
			if (transitionDuration <= 0) { current[layer] = stateName; next.Remove(layer); since[layer] = Time.time; }
			else next[layer] = (stateName, Time.time + transitionDuration);
		}

		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
		public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
		public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }

		/// <summary>Host hook.</summary>
		public void SetInteger(string name, int value) { parameters[name] = value; }

		public float GetLayerWeight(int layer) { return layerWeights.TryGetValue(layer, out float w) ? w : (layer == 0 ? 1f : 0f); }
		public void SetLayerWeight(int layer, float weight) { layerWeights[layer] = weight; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			Settle(layer);
			return new AnimatorStateInfo { stateName = current.TryGetValue(layer, out string s) ? s : null };
		}

		public AnimatorStateInfo GetNextAnimatorStateInfo(int layer)
		{
			Settle(layer);
			return new AnimatorStateInfo { stateName = next.TryGetValue(layer, out (string state, float endTime) n) ? n.state : null };
		}

		void Settle(int layer)
		{
			if (next.TryGetValue(layer, out (string state, float endTime) n) && Time.time >= n.endTime)
			{
				current[layer] = n.state;
				next.Remove(layer);
				since[layer] = n.endTime;
			}
			if (current.TryGetValue(layer, out string s) && stateLengths.TryGetValue(s, out float length) && !next.ContainsKey(layer)
				&& since.TryGetValue(layer, out float start) && Time.time >= start + length && defaultStates.TryGetValue(layer, out string back))
			{
				current[layer] = back;
				since[layer] = start + length;
			}
		}
	}

	public class AnimationCurve
	{
		/// <summary>The scenes' curves (their keys) are not at hand, so a curve is the straight line from 0 to 1.</summary>
		internal float Evaluate(float t) { return t; }
	}

	public class ParticleSystem : Component
	{
		[NonSerialized] bool playing;
		[NonSerialized] float elapsed;

		/// <summary>Host hook: the system's duration in seconds, and whether it loops.</summary>
		public float duration { get; set; } = 1f;
		public bool loop { get; set; }

		public float emissionRate { get; set; } = 10f;
		public Color startColor { get; set; } = Color.white;
		public float startSpeed { get; set; } = 5f;

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			playing = true;
			elapsed = 0;
		}

		public void Stop() { playing = false; }

		internal override bool HasEngineUpdate { get { return true; } }

		internal override void EngineUpdate(float deltaTime)
		{
			if (!awoken || !playing) return;
			elapsed += deltaTime;
			if (!loop && elapsed >= duration) playing = false;
		}
	}
}

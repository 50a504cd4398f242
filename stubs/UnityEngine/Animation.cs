// Stand-in for the Unity engine's legacy Animation: clips with a length, a wrap mode and events. Time advances
// with the frame loop; an event is sent as a message to the object when its time passes. Nothing moves.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	[Serializable]
	public class AnimationEvent
	{
		public float time;
		public string functionName = "";
		public string stringParameter = "";
		public float floatParameter;
		public int intParameter;
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
		public List<AnimationEvent> events = new List<AnimationEvent>();

		public AnimationClip() { }
		public AnimationClip(string name) { this.name = name; }
	}

	public class AnimationState
	{
		internal AnimationClip clip;
		public string name;
		public float time;
		public float speed = 1f;
		public bool enabled;
		public WrapMode wrapMode;
		internal bool fresh;

		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		public List<AnimationClip> clips = new List<AnimationClip>();
		Dictionary<string, AnimationState> stateMap;

		Dictionary<string, AnimationState> States
		{
			get
			{
				if (stateMap != null) return stateMap;
				stateMap = new Dictionary<string, AnimationState>();
				if (clip != null && !clips.Contains(clip)) clips.Add(clip);
				foreach (AnimationClip c in clips)
					if (c != null && !stateMap.ContainsKey(c.name))
						stateMap[c.name] = new AnimationState { clip = c, name = c.name, wrapMode = c.wrapMode != WrapMode.Default ? c.wrapMode : wrapMode };
				return stateMap;
			}
		}

		public AnimationState this[string name]
		{
			get { AnimationState s; return States.TryGetValue(name, out s) ? s : null; }
		}

		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }

		// As in Unity, a clip that is already playing goes on without rewinding; the others stop.
		public bool Play(string name, PlayMode mode)
		{
			// The mode argument is not read: every other playing state is stopped and rewound, so
			// StopSameLayer acts like StopAll here, whereas Unity's StopSameLayer leaves states on
			// other layers playing.
			AnimationState s = this[name];
			if (s == null) return false;
			foreach (AnimationState o in States.Values)
				if (o != s && o.enabled) { o.enabled = false; o.time = 0; }
			if (!s.enabled) { s.enabled = true; s.fresh = true; }
			return true;
		}

		public void Stop() { foreach (AnimationState s in States.Values) { s.enabled = false; s.time = 0; } }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0; } }

		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		public bool isPlaying
		{
			get { foreach (AnimationState s in States.Values) if (s.enabled) return true; return false; }
		}

		internal void PlayAutomatically()
		{
			if (playAutomatically && clip != null && !isPlaying) Play(clip.name);
		}

		internal void Advance(float dt)
		{
			foreach (AnimationState s in new List<AnimationState>(States.Values))
			{
				if (!s.enabled) continue;
				float from = s.time;
				bool includeStart = s.fresh;
				s.fresh = false;
				s.time += dt * s.speed;
				float len = s.clip.length;
				WrapMode mode = s.wrapMode;
				// In this stub PingPong wraps forward from zero each cycle, the same as Loop,
				// whereas Unity plays every second PingPong cycle backwards.
				if (mode == WrapMode.Loop || mode == WrapMode.PingPong)
				{
					Fire(s, from, Math.Min(s.time, len), includeStart);
					while (len > 0 && s.time >= len && s.enabled)
					{
						s.time -= len;
						Fire(s, 0, Math.Min(s.time, len), true);
					}
				}
				else
				{
					Fire(s, from, s.time, includeStart);
					if (s.time >= len && s.enabled)
					{
						if (mode == WrapMode.ClampForever) s.time = len;
						else { s.enabled = false; s.time = 0; }
					}
				}
				if (!IsAlive) return;
			}
		}

		void Fire(AnimationState s, float from, float to, bool includeStart)
		{
			foreach (AnimationEvent e in s.clip.events.ToArray())
			{
				bool hit = (e.time > from || (includeStart && e.time >= from)) && e.time <= to;
				if (!hit || !IsAlive || !s.enabled) continue;
				foreach (Component c in gameObject.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.IsAlive) Messages.CallEvent(mb, e);
				}
			}
		}
	}

}

// Stand-in for the engine's legacy animation: clips of curves, states that run with game time, and
// Transform curves (localPosition, localScale) applied as they run; other curves are kept unapplied.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default, Loop, PingPong }

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	public class AnimationCurve
	{
		internal Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }

		/// <summary>Straight lines between the keys, held flat past the ends.</summary>
		internal float Evaluate(float time)
		{
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time)
					return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
			return keys[keys.Length - 1].value;
		}
	}

	public class AnimationClip : Object
	{
		internal List<KeyValuePair<string, AnimationCurve>> curves = new List<KeyValuePair<string, AnimationCurve>>();

		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			curves.Add(new KeyValuePair<string, AnimationCurve>(propertyName, curve));
		}

		/// <summary>The last key's time; a blank clip lasts 1 s.</summary>
		public float length { get { return curves.Count == 0 ? 1f : curves.Max(c => c.Value.keys.Last().time); } }
	}

	public class AnimationState
	{
		internal AnimationClip clip;
		internal bool playing;
		public float time;
		public float speed = 1;
		public WrapMode wrapMode;
		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour
	{
		List<KeyValuePair<string, AnimationState>> states = new List<KeyValuePair<string, AnimationState>>();

		internal override Component Copy()
		{
			Animation copy = (Animation)base.Copy();
			copy.states = new List<KeyValuePair<string, AnimationState>>();
			foreach (var s in states) copy.AddClip(s.Value.clip, s.Key);
			return copy;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			states.Add(new KeyValuePair<string, AnimationState>(newName, new AnimationState { clip = clip }));
		}

		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.Key == name).Value; } }
		public bool isPlaying { get { return states.Any(s => s.Value.playing); } }

		/// <summary>Plays the first clip added.</summary>
		public bool Play() { return states.Count > 0 && Play(states[0].Key); }

		/// <summary>
		/// Stops the other states; a state already playing goes on, a stopped one starts from its time.
		/// </summary>
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null) return false;
			foreach (var s in states) if (s.Value != state) s.Value.playing = false;
			state.playing = true;
			return true;
		}

		public void CrossFade(string animation) { Play(animation); }

		/// <summary>
		/// Moves the playing states on by this frame's game time and applies their curves. A clip that
		/// does not loop stops at its end and rewinds to 0.
		/// </summary>
		internal void Advance()
		{
			foreach (AnimationState s in states.Select(p => p.Value).Where(p => p.playing).ToArray())
			{
				s.time += Time.deltaTime * s.speed;
				float length = s.length, t = s.time;
				if (s.wrapMode == WrapMode.Loop) t = (t % length + length) % length;
				else if (s.wrapMode == WrapMode.PingPong) { t = (t % (2 * length) + 2 * length) % (2 * length); if (t > length) t = 2 * length - t; }
				else if (t >= length || t <= 0)
				{
					t = Math.Max(0, Math.Min(length, t));
					s.playing = false;
					s.time = 0;
				}
				Apply(s.clip, t);
			}
		}

		void Apply(AnimationClip clip, float t)
		{
			foreach (var c in clip.curves)
			{
				string[] p = c.Key.Split('.');
				if (p.Length != 2 || (p[0] != "localPosition" && p[0] != "localScale")) continue;
				Vector3 v = p[0] == "localPosition" ? transform.localPosition : transform.localScale;
				v["xyz".IndexOf(p[1])] = c.Value.Evaluate(t);
				if (p[0] == "localPosition") transform.localPosition = v;
				else transform.localScale = v;
			}
		}
	}
}

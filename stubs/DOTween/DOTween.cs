// Stand-in for DOTween (DG.Tweening): float tweens and sequences, stepped every frame with the engine's time by a
// hidden runner object on a DontDestroyOnLoad GameObject, eased with the standard curves.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening.Core
{
	public delegate void DOSetter<in T>(T pNewValue);

	/// What DOTween.To returns: a Tweener of a float value.
	public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
	{
		internal TweenerCore(DOSetter<float> setter, float startValue, float endValue, float duration) : base(setter, startValue, endValue, duration) { }
	}
}

namespace DG.Tweening.Plugins.Options
{
	public struct FloatOptions { }
}

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public static class DOTween
	{
		static readonly List<Tween> running = new List<Tween>();
		static DOTweenRunner runner;

		/// Tweens a virtual float from startValue to endValue, handing each value to setter.
		public static TweenerCore<float, float, FloatOptions> To(DOSetter<float> setter, float startValue, float endValue, float duration)
		{
			var t = new TweenerCore<float, float, FloatOptions>(setter, startValue, endValue, duration);
			Add(t);
			return t;
		}

		public static Sequence Sequence()
		{
			var s = new Sequence();
			Add(s);
			return s;
		}

		/// Kills every tween without callbacks.
		public static void Clear(bool destroy = false)
		{
			foreach (Tween t in running) t.active = false;
			running.Clear();
		}

		static void Add(Tween t)
		{
			if (runner == null)
			{
				var go = new GameObject("[DOTween]") { hideFlags = HideFlags.HideAndDontSave };
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<DOTweenRunner>();
			}
			running.Add(t);
		}

		internal static void Remove(Tween t) => running.Remove(t);

		internal static void Update()
		{
			foreach (Tween t in running.ToArray())
				if (t.active && t.isPlaying) t.Step(Time.deltaTime);
		}

		sealed class DOTweenRunner : MonoBehaviour
		{
			void Update() => DOTween.Update();
			void OnDestroy() => Clear();
		}
	}

	public abstract class Tween
	{
		internal float duration, delay;
		internal int loops = 1;
		internal Ease ease;
		internal bool active = true, isPlaying = true, completed;
		internal Sequence parent;
		internal TweenCallback onComplete, onUpdate;
		/// Total time applied so far (all loops), -1 before the first update.
		internal float position = -1f;
		/// Counts moves, so a callback that moves or kills the tween stops the move in progress.
		internal int version;

		internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;

		/// Applies the stretch of one loop from prev to now (local times; -1 means from the loop's start on).
		internal abstract void Apply(float prev, float now, bool callbacks);

		internal bool Moved(int since) => !active || version != since;

		internal void Step(float dt)
		{
			if (delay > 0f)
			{
				delay -= dt;
				if (delay > 0f) return;
				dt = -delay;
				delay = 0f;
			}
			Goto(Math.Max(position, 0f) + dt, true);
			if (completed) DoKill(false);
		}

		/// Moves to total time `to`; fires OnUpdate, and OnComplete on reaching the end. A move back replays from the start.
		internal void Goto(float to, bool callbacks)
		{
			to = Math.Min(to, FullDuration);
			float from = position;
			if (to < from) { from = -1f; completed = false; }
			position = to;
			int v = ++version;
			if (duration <= 0f)
			{
				if (from < 0f) Apply(-1f, 0f, callbacks);
			}
			else
			{
				int first = from < 0f ? 0 : LoopAt(from), last = LoopAt(to);
				bool fresh = from < 0f;
				if (last - first > 2) { first = last - 1; fresh = true; }
				for (int loop = first; loop <= last; loop++)
				{
					float a = loop == first && !fresh ? from - loop * duration : -1f;
					float b = loop == last ? to - loop * duration : duration;
					Apply(a, b, callbacks);
					if (Moved(v)) return;
				}
			}
			onUpdate?.Invoke();
			if (Moved(v)) return;
			if (to >= FullDuration && !completed)
			{
				completed = true;
				onComplete?.Invoke();
			}
		}

		/// The loop a time belongs to; a time on a loop boundary ends the earlier loop.
		int LoopAt(float t)
		{
			int loop = t <= 0f ? 0 : (int)Math.Ceiling(t / duration) - 1;
			return loops < 0 ? loop : Math.Min(loop, loops - 1);
		}

		internal void DoKill(bool complete)
		{
			if (!active) return;
			if (complete) DoComplete();
			active = false;
			DOTween.Remove(this);
		}

		/// Sends the tween to its end without internal sequence callbacks; OnComplete fires. Infinite loops stay.
		internal void DoComplete()
		{
			if (!active || loops < 0 || parent != null) return;
			Goto(FullDuration, false);
			DoKill(false);
		}
	}

	public class Tweener : Tween
	{
		readonly DOSetter<float> setter;
		readonly float startValue, endValue;

		internal Tweener(DOSetter<float> setter, float startValue, float endValue, float duration)
		{
			this.setter = setter;
			this.startValue = startValue;
			this.endValue = endValue;
			this.duration = duration;
			ease = Ease.OutQuad;
		}

		internal override void Apply(float prev, float now, bool callbacks)
		{
			float t = duration > 0f ? Math.Clamp(now / duration, 0f, 1f) : 1f;
			setter(startValue + (endValue - startValue) * EaseCurves.Evaluate(ease, t));
		}
	}

	public sealed class Sequence : Tween
	{
		sealed class Item
		{
			internal float time;
			internal Tween tween;
			internal TweenCallback callback;
		}

		readonly List<Item> items = new List<Item>();
		float lastInsertTime;

		internal Sequence() { ease = Ease.Linear; }

		internal void Insert(float atPosition, Tween t)
		{
			DOTween.Remove(t);
			t.parent = this;
			items.Add(new Item { time = atPosition + t.delay, tween = t });
			t.delay = 0f;
			lastInsertTime = atPosition;
			if (t.loops >= 0) duration = Math.Max(duration, atPosition + t.FullDuration);
		}

		internal void InsertCallback(float atPosition, TweenCallback callback)
		{
			items.Add(new Item { time = atPosition, callback = callback });
			lastInsertTime = atPosition;
			duration = Math.Max(duration, atPosition);
		}

		internal float Duration => duration;
		internal float LastInsertTime => lastInsertTime;

		internal override void Apply(float prev, float now, bool callbacks)
		{
			if (ease != Ease.Linear && duration > 0f)
			{
				if (prev >= 0f && prev <= duration) prev = EaseCurves.Evaluate(ease, prev / duration) * duration;
				now = EaseCurves.Evaluate(ease, Math.Clamp(now / duration, 0f, 1f)) * duration;
			}
			int v = version;
			float lo = Math.Min(prev, now), hi = Math.Max(prev, now);
			foreach (Item item in items.ToArray())
			{
				if (item.callback != null)
				{
					bool crossed = (prev < item.time && item.time <= now) || (now <= item.time && item.time < prev);
					if (crossed && callbacks) item.callback();
				}
				else if (hi >= item.time && lo <= item.time + item.tween.FullDuration)
					item.tween.Goto(Math.Max(now - item.time, 0f), callbacks);
				if (Moved(v)) return;
			}
		}
	}

	public static class TweenSettingsExtensions
	{
		public static Sequence Append(this Sequence s, Tween t) { s.Insert(s.Duration, t); return s; }
		public static Sequence Join(this Sequence s, Tween t) { s.Insert(s.LastInsertTime, t); return s; }
		public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { s.InsertCallback(s.Duration, callback); return s; }

		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
		/// Loops restart from the start; -1 loops forever.
		public static T SetLoops<T>(this T t, int loops) where T : Tween
		{
			t.loops = loops == 0 ? 1 : loops < 0 ? -1 : loops;
			return t;
		}
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
		public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
	}

	public static class TweenExtensions
	{
		// Like the package, a call on a tween that is null does nothing.
		public static T Play<T>(this T t) where T : Tween { if (t != null) t.isPlaying = true; return t; }
		public static T Pause<T>(this T t) where T : Tween { if (t != null) t.isPlaying = false; return t; }
		public static void Kill(this Tween t, bool complete = false) => t?.DoKill(complete);
		public static void Complete(this Tween t) => t?.DoComplete();
	}
}

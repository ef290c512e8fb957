// A small working replacement for DOTween (namespace DG.Tweening), written from the calls that this
// project makes. It really plays values over time: DOTween.Update advances every playing tween.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { Linear, OutBack, InBack, OutCubic, InCubic }

	public abstract class Tween
	{
		internal float delay;
		internal Ease ease;
		internal TweenCallback onComplete;
		float elapsed;
		bool started, completed;

		internal abstract float duration { get; }
		protected virtual void begin() { }
		protected abstract void play(float time, bool finished);

		// Sets the tween to a time counted from its place on its timeline, delay included.
		internal void goTo(float time)
		{
			if (completed || time < delay) return;
			if (!started)
			{
				started = true;
				begin();
			}
			bool finished = time - delay >= duration;
			play(finished ? duration : time - delay, finished);
			if (finished)
			{
				completed = true;
				onComplete?.Invoke();
			}
		}

		internal bool step(float deltaTime)
		{
			elapsed += deltaTime;
			goTo(elapsed);
			return !completed;
		}
	}

	// Plays a value of one or more floats from what it is when the tween starts to its end.
	public class Tweener : Tween
	{
		readonly Func<float[]> getter;
		readonly Action<float[]> setter;
		readonly float length;
		float[] from, to;

		internal Tweener(Func<float[]> getter, Action<float[]> setter, float duration, float[] to)
		{
			this.getter = getter;
			this.setter = setter;
			length = duration;
			this.to = to;
		}

		internal override float duration { get { return length; } }

		// The target jumps now to the given value, and the tween plays back to the value that it had.
		public Tweener From()
		{
			float[] had = getter();
			setter(to);
			to = had;
			return this;
		}

		protected override void begin() { from = getter(); }

		protected override void play(float time, bool finished)
		{
			if (finished)
			{
				setter(to);
				return;
			}
			float t = DOTween.evaluate(ease, time / length);
			float[] value = new float[to.Length];
			for (int i = 0; i < value.Length; i++)
			{
				value[i] = from[i] + (to[i] - from[i]) * t;
			}
			setter(value);
		}
	}

	// A timeline of tweens and callbacks.
	public class Sequence : Tween
	{
		readonly List<(float at, Tween part)> parts = new List<(float, Tween)>();
		float end, lastStart;

		internal override float duration { get { return end; } }

		public Sequence Append(Tween part)
		{
			lastStart = end;
			return Join(part);
		}

		// Starts the part with the one put in last by Append or Join.
		public Sequence Join(Tween part)
		{
			DOTween.playing.Remove(part);
			parts.Add((lastStart, part));
			end = Math.Max(end, lastStart + part.delay + part.duration);
			return this;
		}

		public Sequence AppendInterval(float interval)
		{
			end += interval;
			return this;
		}

		// A callback is an empty sequence, which completes as soon as the timeline reaches it.
		public Sequence AppendCallback(TweenCallback callback)
		{
			parts.Add((end, new Sequence { onComplete = callback }));
			return this;
		}

		protected override void play(float time, bool finished)
		{
			for (int i = 0; i < parts.Count; i++)
			{
				parts[i].part.goTo(finished ? float.MaxValue : time - parts[i].at);
			}
		}
	}

	public static class DOTween
	{
		internal static readonly List<Tween> playing = new List<Tween>();

		internal static T play<T>(T tween) where T : Tween
		{
			playing.Add(tween);
			return tween;
		}

		public static Sequence Sequence() { return play(new Sequence()); }

		// Advances every playing tween by deltaTime seconds, and says whether any still plays.
		public static bool Update(float deltaTime)
		{
			foreach (Tween tween in playing.ToArray())
			{
				if (!tween.step(deltaTime)) playing.Remove(tween);
			}
			return playing.Count > 0;
		}

		internal static float evaluate(Ease ease, float t)
		{
			const float back = 1.70158f;
			switch (ease)
			{
				case Ease.OutBack: t -= 1f; return t * t * ((back + 1f) * t + back) + 1f;
				case Ease.InBack: return t * t * ((back + 1f) * t - back);
				case Ease.OutCubic: t -= 1f; return t * t * t + 1f;
				case Ease.InCubic: return t * t * t;
				default: return t;
			}
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T tween, Ease ease) where T : Tween
		{
			tween.ease = ease;
			return tween;
		}

		public static T SetDelay<T>(this T tween, float delay) where T : Tween
		{
			tween.delay = delay;
			return tween;
		}

		public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
		{
			tween.onComplete = action;
			return tween;
		}
	}

	public static class ShortcutExtensions
	{
		static Tweener to(Func<float[]> getter, Action<float[]> setter, float duration, params float[] end)
		{
			return DOTween.play(new Tweener(getter, setter, duration, end));
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
		{
			return to(() => new[] { target.localPosition.x }, v => target.localPosition.x = v[0], duration, endValue);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
		{
			return to(() => new[] { target.localPosition.y }, v => target.localPosition.y = v[0], duration, endValue);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return to(() => new[] { target.localScale.x, target.localScale.y, target.localScale.z }, v => target.localScale = new Vector3(v[0], v[1], v[2]), duration, endValue, endValue, endValue);
		}

		public static Tweener DOFade(this Text target, float endValue, float duration)
		{
			return to(() => new[] { target.color.a }, v => target.color.a = v[0], duration, endValue);
		}

		public static Tweener DOColor(this Text target, Color endValue, float duration)
		{
			return to(() => new[] { target.color.r, target.color.g, target.color.b, target.color.a }, v => target.color = new Color(v[0], v[1], v[2], v[3]), duration, endValue.r, endValue.g, endValue.b, endValue.a);
		}

		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return to(() => new[] { target.alpha }, v => target.alpha = v[0], duration, endValue);
		}
	}
}

// Stand-in for DOTween (DG.Tweening): tweens on the engine loop in game time; every ease moves linearly.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening.Core { static class CoreNamespace { } }
namespace DG.Tweening.Core.Enums { static class EnumsNamespace { } }

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public enum Ease { Linear, OutQuad, OutCubic, OutBack }
	public enum LoopType { Restart, Yoyo, Incremental }
	public enum RotateMode { Fast }

	public class Tween
	{
		internal object target;
		internal float duration, delay, elapsed;
		internal int loops = 1;
		internal LoopType loopType;
		internal bool started, killed;
		internal TweenCallback onComplete, onUpdate;
		internal Func<Vector3> getter;
		internal Action<Vector3> setter;
		internal Func<float, Vector3> shake;
		internal Vector3 start, end;

		internal void Update(float dt)
		{
			if (target is UnityEngine.Object o && o == null) { killed = true; return; }
			elapsed += dt;
			if (elapsed < delay) return;
			if (!started) { started = true; start = getter(); }
			float pos = elapsed - delay;
			int loop = duration <= 0 ? loops : (int)(pos / duration);
			bool complete = loops != -1 && loop >= loops;
			if (complete) loop = loops - 1;
			float t = complete || duration <= 0 ? 1 : (pos - loop * duration) / duration;
			setter(ValueAt(loop, t));
			onUpdate?.Invoke();
			if (complete) { killed = true; onComplete?.Invoke(); }
		}

		Vector3 ValueAt(int loop, float t)
		{
			if (shake != null) return t >= 1 ? start : start + shake(t);
			if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
			if (loopType == LoopType.Incremental) return start + (end - start) * (loop + t);
			return Vector3.Lerp(start, end, t);
		}
	}
	public class Tweener : Tween { }

	public static class DOTween
	{
		static List<Tween> tweens = new List<Tween>();
		static DOTween()
		{
			Engine.onUpdate += () =>
			{
				foreach (Tween t in tweens.ToList()) if (!t.killed) t.Update(Time.deltaTime);
				tweens.RemoveAll(t => t.killed);
			};
			Engine.onReset += () => tweens.Clear();
		}

		internal static Tweener Add(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration)
		{
			var t = new Tweener { target = target, getter = getter, setter = setter, end = end, duration = duration };
			tweens.Add(t);
			return t;
		}

		public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
		{
			return Add(null, () => new Vector3(getter(), 0, 0), v => setter(v.x), new Vector3(endValue, 0, 0), duration);
		}
		/// <summary>
		/// The complete argument is ignored, so killed tweens stop where they are, whereas real
		/// DOTween with complete set first jumps them to their end values.
		/// </summary>
		public static int Kill(object target, bool complete = false)
		{
			var list = tweens.Where(t => t.target == target && !t.killed).ToList();
			foreach (Tween t in list) t.killed = true;
			return list.Count;
		}
	}

	public static class TweenSettingsExtensions
	{
		/// <summary>
		/// The ease is ignored, so every tween moves linearly; real DOTween shapes the motion by
		/// the ease, OutBack for example overshooting the end before settling.
		/// </summary>
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
		public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
		public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform t, Vector3 end, float duration, bool snapping = false) { return DOTween.Add(t, () => t.position, v => t.position = v, end, duration); }
		public static Tweener DOMoveX(this Transform t, float end, float duration, bool snapping = false)
		{
			return DOTween.Add(t, () => new Vector3(t.position.x, 0, 0), v => t.position = new Vector3(v.x, t.position.y, t.position.z), new Vector3(end, 0, 0), duration);
		}
		public static Tweener DOMoveY(this Transform t, float end, float duration, bool snapping = false)
		{
			return DOTween.Add(t, () => new Vector3(0, t.position.y, 0), v => t.position = new Vector3(t.position.x, v.y, t.position.z), new Vector3(0, end, 0), duration);
		}
		public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration, bool snapping = false) { return DOTween.Add(t, () => t.localPosition, v => t.localPosition = v, end, duration); }
		public static Tweener DOLocalMoveX(this Transform t, float end, float duration, bool snapping = false)
		{
			return DOTween.Add(t, () => new Vector3(t.localPosition.x, 0, 0), v => t.localPosition = new Vector3(v.x, t.localPosition.y, t.localPosition.z), new Vector3(end, 0, 0), duration);
		}
		public static Tweener DOScale(this Transform t, Vector3 end, float duration) { return DOTween.Add(t, () => t.localScale, v => t.localScale = v, end, duration); }
		public static Tweener DOScale(this Transform t, float end, float duration) { return t.DOScale(new Vector3(end, end, end), duration); }
		public static Tweener DOScaleX(this Transform t, float end, float duration)
		{
			return DOTween.Add(t, () => new Vector3(t.localScale.x, 0, 0), v => t.localScale = new Vector3(v.x, t.localScale.y, t.localScale.z), new Vector3(end, 0, 0), duration);
		}
		public static Tweener DOScaleX(this tk2dBaseSprite s, float end, float duration)
		{
			return DOTween.Add(s, () => new Vector3(s.scale.x, 0, 0), v => s.scale = new Vector3(v.x, s.scale.y, s.scale.z), new Vector3(end, 0, 0), duration);
		}
		public static Tweener DORotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast) { return DOTween.Add(t, () => t.eulerAngles, v => t.eulerAngles = v, end, duration); }
		/// <summary>
		/// This goes through DORotate on the world euler angles, unlike real DOTween, whose
		/// DOLocalRotate tweens the local rotation.
		/// </summary>
		public static Tweener DOLocalRotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast) { return t.DORotate(end, duration, mode); }
		public static Tweener DOShakeRotation(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90)
		{
			var tw = DOTween.Add(t, () => t.eulerAngles, v => t.eulerAngles = v, t.eulerAngles, duration);
			// Randomness is ignored: this stub shakes along strength by a fading sine, where real
			// DOTween picks random directions.
			tw.shake = k => strength * ((float)Math.Sin(k * vibrato * Math.PI * 2) * (1 - k));
			return tw;
		}
	}
}

// A small working replacement for DOTween (DG.Tweening), which no registry here serves, written from
// the game's calls. A tween plays as soon as it is made, takes its start value when it first
// updates, and advances with the engine's frames through a hidden behaviour; a scene load drops it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {

	public enum Ease { OutQuad, Linear, InSine, OutExpo }
	public enum LoopType { Restart, Yoyo }
	public enum LogBehaviour { ErrorsOnly }

	public class Tween {
		public float timeScale = 1;
		internal float duration, elapsed;
		internal bool started;
		private int loops = 1;
		private LoopType loopType;
		private Ease ease;
		private bool paused;
		private Action begin;
		private Action<float> apply;

		internal Tween(float duration, Action begin, Action<float> apply) {
			this.duration = duration;
			this.begin = begin;
			this.apply = apply;
			DOTween.Runner.tweens.Add(this);
		}

		/// <summary>-1 loops for ever.</summary>
		public Tween SetLoops(int loops, LoopType loopType = LoopType.Restart) {
			this.loops = loops;
			this.loopType = loopType;
			return this;
		}

		public Tween SetEase(Ease ease) {
			this.ease = ease;
			return this;
		}

		public void Pause() { paused = true; }

		/// <summary>Resumes a paused tween from where it is.</summary>
		public void Play() { paused = false; }

		/// <summary>Moves the tween on by deltaTime; false once it has finished.</summary>
		internal bool Advance(float deltaTime) {
			if (paused) return true;
			elapsed += deltaTime * timeScale;
			if (loops >= 0 && elapsed >= duration * loops - 1e-4f) {
				Goto(elapsed = duration * loops);
				return false;
			}
			Goto(elapsed);
			return true;
		}

		/// <summary>Puts the tween at time t of all its loops.</summary>
		internal void Goto(float t) {
			if (!started) {
				started = true;
				if (begin != null) begin();
			}
			int loop = Math.Min((int)(t / duration), loops < 0 ? int.MaxValue : loops - 1);
			// The last 0.1 ms counts as the end, as float sums of frame times fall just short of it.
			float local = t - loop * duration > duration - 1e-4f ? duration : t - loop * duration;
			Apply(loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - local : local);
		}

		internal virtual void Apply(float local) {
			float x = local / duration;
			switch (ease) {
			case Ease.Linear: break;
			case Ease.InSine: x = 1 - (float)Math.Cos(x * Math.PI / 2); break;
			case Ease.OutExpo: x = x >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * x); break;
			default: x = x * (2 - x); break;
			}
			apply(x);
		}
	}

	/// <summary>Tweens that play one after another.</summary>
	public class Sequence : Tween {
		private List<Tween> steps = new List<Tween>();

		internal Sequence() : base(0, null, null) { }

		public Sequence Append(Tween t) {
			DOTween.Runner.tweens.Remove(t);
			steps.Add(t);
			duration += t.duration;
			return this;
		}

		internal override void Apply(float local) {
			// Steps after local are put back to their start, latest first, then those reached play.
			float start = duration;
			for (int i = steps.Count - 1; i >= 0; i--) {
				start -= steps[i].duration;
				if (local < start && steps[i].started) steps[i].Goto(0);
			}
			foreach (Tween step in steps) {
				if (local >= start) step.Goto(Math.Min(local - start, step.duration));
				start += step.duration;
			}
		}
	}

	public class DOTween {
		private static DOTweenComponent runner;

		internal static DOTweenComponent Runner {
			get {
				if (runner == null) runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
				return runner;
			}
		}

		/// <summary>Makes the hidden behaviour that moves the tweens.</summary>
		public static DOTween Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour) {
			_ = Runner;
			return new DOTween();
		}

		public DOTween SetCapacity(int tweenersCapacity, int sequencesCapacity) { return this; }

		public static Sequence Sequence() { return new Sequence(); }

		public static Tween ToAlpha(Func<Color> getter, Action<Color> setter, float endValue, float duration) {
			float from = 0;
			return new Tween(duration, () => from = getter().a, e => {
				Color c = getter();
				c.a = from + (endValue - from) * e;
				setter(c);
			});
		}
	}

	/// <summary>The hidden behaviour that moves the tweens on each frame.</summary>
	public class DOTweenComponent : MonoBehaviour {
		internal List<Tween> tweens = new List<Tween>();

		void Update() {
			foreach (Tween t in tweens.ToArray())
				if (!t.Advance(Time.deltaTime)) tweens.Remove(t);
		}
	}

	public static class ShortcutExtensions {
		private static readonly Vector3 X = new Vector3(1, 0, 0), Y = new Vector3(0, 1, 0);

		public static Tween DOScale(this Transform t, Vector3 endValue, float duration) { return To(() => t.localScale, v => t.localScale = v, endValue, Vector3.one, duration); }
		public static Tween DOScaleX(this Transform t, float endValue, float duration) { return To(() => t.localScale, v => t.localScale = v, X * endValue, X, duration); }
		public static Tween DOMoveX(this Transform t, float endValue, float duration) { return To(() => t.position, v => t.position = v, X * endValue, X, duration); }
		public static Tween DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) { return To(() => t.localPosition, v => t.localPosition = v, endValue, Vector3.one, duration); }
		public static Tween DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) { return To(() => t.localPosition, v => t.localPosition = v, X * endValue, X, duration); }
		public static Tween DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) { return To(() => t.localPosition, v => t.localPosition = v, Y * endValue, Y, duration); }

		public static Tween DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato = 10) {
			return Shake(() => t.position, v => t.position = v, duration, strength, vibrato);
		}

		public static Tween DOShakeRotation(this Transform t, float duration, float strength, int vibrato = 10, float randomness = 90) {
			return Shake(() => t.localRotation.eulerAngles, v => t.localRotation.eulerAngles = v, duration, new Vector3(0, 0, strength), vibrato);
		}

		/// <summary>Moves the axes of the value that axes marks from where it is at the start to end.</summary>
		private static Tween To(Func<Vector3> get, Action<Vector3> set, Vector3 end, Vector3 axes, float duration) {
			Vector3 from = Vector3.zero;
			return new Tween(duration, () => from = get(), e => set(get() + Vector3.Scale(axes, from + (end - from) * e - get())));
		}

		/// <summary>Jolts vibrato times a second around the start, up to strength and fading, and ends at the start.</summary>
		private static Tween Shake(Func<Vector3> get, Action<Vector3> set, float duration, Vector3 strength, int vibrato) {
			Vector3 from = Vector3.zero;
			int jolt = -1;
			return new Tween(duration, () => from = get(), e => {
				if (e >= 1) {
					set(from);
				} else if ((int)(e * duration * vibrato) != jolt) {
					jolt = (int)(e * duration * vibrato);
					Vector3 offset = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
					set(from + Vector3.Scale(strength, offset) * (1 - e));
				}
			}).SetEase(Ease.Linear);
		}
	}
}

// Stand-in for DOTween (namespace DG.Tweening): DOJump and DOLocalPath on a Transform, and SetEase.
// Tweens are run by the stand-in's own updater, a "[DOTween]" object kept across scene loads,
// which advances every live tween by Time.deltaTime each frame and drops tweens whose target is
// destroyed. Ease has only Linear, the one src uses, so every tween runs linearly and SetEase
// keeps nothing.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { Linear }

	public enum PathType { Linear }

	public enum PathMode { Full3D }

	// A running tween: applies progress 0..1 to its target over the duration.
	public class Tween
	{
		internal Transform target;
		internal float duration;
		internal float elapsed;
		internal System.Action<float> apply;

		// Returns false once the tween has finished or its target is gone.
		internal bool Advance (float dt)
		{
			if (target == null) return false;
			elapsed += dt;
			float t = (duration > 0f) ? System.Math.Min(elapsed / duration, 1f) : 1f;
			apply(t);
			return t < 1f;
		}
	}

	public class Tweener : Tween
	{
		internal Tweener (Transform target, float duration, System.Action<float> apply)
		{
			this.target = target;
			this.duration = duration;
			this.apply = apply;
			TweenUpdater.Add(this);
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T> (this T t, Ease ease) where T : Tween => t;
	}

	public static class ShortcutExtensions
	{
		// Moves the world position from where it is to endValue in numJumps equal hops, each rising
		// jumpPower above the straight line between the two points.
		public static Tweener DOJump (this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
		{
			Vector3 start = target.position;
			int jumps = (numJumps < 1) ? 1 : numJumps;

			return new Tweener(target, duration, t => {
				float s = t * jumps;
				s -= (float)System.Math.Floor(s);
				Vector3 p = Vector3.Lerp(start, endValue, t) + new Vector3(0f, jumpPower * 4f * s * (1f - s), 0f);
				target.position = p;
			});
		}

		// Moves the local position from where it is through each point of path in turn, in straight
		// lines at constant speed. resolution and gizmoColor (curve and editor drawing) are unused.
		public static Tweener DOLocalPath (this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
		{
			List<Vector3> points = new List<Vector3>();
			points.Add(target.localPosition);
			if (path != null) points.AddRange(path);

			float[] lengths = new float[points.Count - 1];
			float total = 0f;
			for (int i = 0; i < lengths.Length; i++)
			{
				lengths[i] = Vector3.Distance(points[i], points[i + 1]);
				total += lengths[i];
			}

			return new Tweener(target, duration, t => {
				if (t >= 1f || total <= 0f)
				{
					target.localPosition = points[points.Count - 1];
					return;
				}
				float d = t * total;
				int seg = 0;
				while (seg < lengths.Length - 1 && d > lengths[seg])
				{
					d -= lengths[seg];
					seg++;
				}
				float f = (lengths[seg] > 0f) ? d / lengths[seg] : 1f;
				target.localPosition = Vector3.Lerp(points[seg], points[seg + 1], f);
			});
		}
	}

	// The updater: created on first use, kept across scene loads, and made again (dropping the old
	// tweens) if it was destroyed or is no longer in the scene (the engine stand-in's Reset).
	internal class TweenUpdater : MonoBehaviour
	{
		static TweenUpdater instance;
		static readonly List<Tween> tweens = new List<Tween>();

		internal static void Add (Tween tween)
		{
			if (instance == null || GameObject.Find("[DOTween]") != instance.gameObject)
			{
				tweens.Clear();
				GameObject go = new GameObject("[DOTween]");
				instance = go.AddComponent<TweenUpdater>();
				UnityEngine.Object.DontDestroyOnLoad(go);
			}
			tweens.Add(tween);
		}

		void Update ()
		{
			float dt = Time.deltaTime;
			for (int i = 0; i < tweens.Count; i++)
			{
				if (!tweens[i].Advance(dt))
				{
					tweens.RemoveAt(i);
					i--;
				}
			}
		}
	}
}

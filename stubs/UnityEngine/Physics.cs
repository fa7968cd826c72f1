// Stand-in for Unity's physics, plainly: box colliders and the character controller with world
// bounds from position, rotation and size; trigger messages for pairs where one side moves (a
// Rigidbody or CharacterController); CharacterController.Move resting on solid tops; Rigidbody
// forces. Also the camera visibility messages and legacy Animation playback that run each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static void Reset() => touching.Clear();

		internal static List<Collider> Colliders() =>
			Engine.ActiveComponents().OfType<Collider>().Where(c => c.enabled).ToList();

		static bool Moving(Collider c) => Body(c) != null || c.GetComponentInParent<CharacterController>() != null;

		/// <summary>The Rigidbody a collider belongs to: its own or its nearest parent's.</summary>
		static Rigidbody Body(Collider c)
		{
			for (Transform t = c.transform; t != null; t = t.parent)
				if (t.gameObject.GetComponent<Rigidbody>() is Rigidbody r) return r;
			return null;
		}

		internal static void Step()
		{
			foreach (var body in Engine.ActiveComponents().OfType<Rigidbody>().ToList()) body.Step();
			var all = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			foreach (var a in all.Where(Moving))
				foreach (var b in all)
				{
					if (a == b || !(a.isTrigger || b.isTrigger) || a.transform.IsChildOf(b.transform) || b.transform.IsChildOf(a.transform)
						|| Body(a) != null && Body(a) == Body(b)) continue;
					var pair = a.GetInstanceID() < b.GetInstanceID() || !Moving(b) ? (a, b) : (b, a);
					if (!now.Contains(pair) && a.Overlaps(b)) now.Add(pair);
				}
			foreach (var p in now) Send(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var p in touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2 && p.Item1.gameObject.activeInHierarchy && p.Item2.gameObject.activeInHierarchy && p.Item1.enabled && p.Item2.enabled))
				Send(p, "OnTriggerExit");
			touching = now;
		}

		static void Send((Collider, Collider) p, string message)
		{
			Collider a = p.Item1, b = p.Item2;
			foreach (var mb in a.gameObject.GetComponents<MonoBehaviour>()) if (mb && a) Engine.Call(mb, message, b, true);
			foreach (var mb in b.gameObject.GetComponents<MonoBehaviour>()) if (mb && b) Engine.Call(mb, message, a, true);
		}

		/// <summary>Moves a body by motion, resting it on the tops of the solid colliders it comes
		/// down on; the others it runs into stop its sideways motion and are returned.</summary>
		internal static List<Collider> Move(Collider self, Vector3 motion, out bool grounded)
		{
			grounded = false;
			var hits = new List<Collider>();
			var solids = Colliders().Where(c => !c.isTrigger && c != self && !c.transform.IsChildOf(self.transform)).ToList();
			Transform t = self.transform;
			self.Bounds(out Vector3 min0, out Vector3 max0);
			t.position += new Vector3(0, motion.y, 0);
			foreach (var s in solids)
			{
				// The box swept from where the body was to where it goes, so a fast fall meets a thin top.
				self.Bounds(out Vector3 min1, out Vector3 max1);
				s.Bounds(out Vector3 smin, out Vector3 smax);
				if (!(min0.x < smax.x && max0.x > smin.x && min0.z < smax.z && max0.z > smin.z
					&& Math.Min(min0.y, min1.y) < smax.y && Math.Max(max0.y, max1.y) > smin.y)) continue;
				if (motion.y <= 0 && min0.y >= smax.y - 0.05f) { t.position += new Vector3(0, smax.y - min1.y, 0); grounded = true; hits.Add(s); }
				else if (motion.y > 0 && max0.y <= smin.y + 0.05f) { t.position -= new Vector3(0, max1.y - smin.y, 0); hits.Add(s); }
			}
			Vector3 before = t.position;
			t.position += new Vector3(motion.x, 0, motion.z);
			foreach (var s in solids)
			{
				if (hits.Contains(s) || !self.Overlaps(s, 0.02f)) continue;
				hits.Add(s);
				t.position = before;
			}
			return hits;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		internal virtual void Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }

		/// <summary>Whether the world bounds of both meet; shrink lifts this one's bottom, so
		/// resting on a top does not count as running into it.</summary>
		internal bool Overlaps(Collider other, float shrink = 0)
		{
			Bounds(out Vector3 a0, out Vector3 a1);
			other.Bounds(out Vector3 b0, out Vector3 b1);
			return a0.x < b1.x && a1.x > b0.x && a0.y + shrink < b1.y && a1.y > b0.y && a0.z < b1.z && a1.z > b0.z;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				var corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
				Vector3 p = transform.TransformPoint(center + Vector3.Scale(corner, size));
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
		}
	}

	public class BoxCollider2D : Component { }

	public class CharacterController : Collider
	{
		public float height = 2, radius = 0.5f;
		public Vector3 center;
		public bool isGrounded { get; private set; }
		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.position + center, half = new Vector3(radius, height / 2, radius);
			min = c - half; max = c + half;
		}
		public void Move(Vector3 motion)
		{
			if (!enabled) return;
			var hits = Physics.Move(this, motion, out bool grounded);
			isGrounded = grounded;
			foreach (var c in hits)
			{
				var hit = new ControllerColliderHit { collider = c };
				foreach (var mb in gameObject.GetComponents<MonoBehaviour>()) if (mb && c) Engine.Call(mb, "OnControllerColliderHit", hit, true);
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic;
		// A force acts for one physics step of a body of mass 1.
		public void AddForce(Vector3 force) => velocity += force * Time.fixedDeltaTime;
		public void AddTorque(Vector3 torque) => angularVelocity += torque * Time.fixedDeltaTime;

		internal void Step()
		{
			if (isKinematic) return;
			float dt = Time.deltaTime;
			velocity += Physics.gravity * dt;
			var self = GetComponent<Collider>();
			if (self != null && !self.isTrigger)
			{
				Physics.Move(self, velocity * dt, out bool grounded);
				if (grounded && velocity.y < 0) velocity.y = 0;
			}
			else transform.position += velocity * dt;
			if (angularVelocity.sqrMagnitude > 0)
				transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}

	public class ControllerColliderHit
	{
		public Collider collider { get; internal set; }
		public Transform transform => collider.transform;
	}

	public partial class Camera
	{
		/// <summary>Whether a point lies inside this camera's view.</summary>
		internal bool Sees(Vector3 p, float margin)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			if (v.z < nearClipPlane - margin || v.z > farClipPlane + margin) return false;
			float h = orthographic ? orthographicSize : Math.Max(v.z, 0) * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float w = h * Screen.width / Screen.height;
			return Math.Abs(v.x) <= w + margin && Math.Abs(v.y) <= h + margin;
		}

		/// <summary>OnBecameVisible and OnBecameInvisible for renderers entering and leaving the
		/// view of the enabled cameras.</summary>
		internal static void StepVisibility()
		{
			var components = Engine.ActiveComponents().ToList();
			var cameras = components.OfType<Camera>().Where(c => c.enabled).ToList();
			foreach (var r in components.OfType<Renderer>())
			{
				bool seen = r.enabled && cameras.Any(c => c.Sees(r.transform.position, 2));
				if (seen == r.isVisible) continue;
				r.isVisible = seen;
				foreach (var mb in r.gameObject.GetComponents<MonoBehaviour>())
					if (mb && r.gameObject.activeInHierarchy) Engine.Call(mb, seen ? "OnBecameVisible" : "OnBecameInvisible");
			}
		}
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public string name => clip.name;
		public float speed = 1, time;
		public float length => clip.length;
		public WrapMode wrapMode;
		public bool enabled;
	}

	/// <summary>Named states with speed and wrapMode; a Once clip stops after its length.</summary>
	public class Animation : Behaviour
	{
		public AnimationClip[] clips = new AnimationClip[0];
		public WrapMode wrapMode;
		[NonSerialized] Dictionary<string, AnimationState> states;
		Dictionary<string, AnimationState> States => states ??= clips.Where(c => c != null)
			.ToDictionary(c => c.name, c => new AnimationState { clip = c });
		public AnimationState this[string name] => States.TryGetValue(name, out var s) ? s : null;
		public bool Play(string name) => Play(name, PlayMode.StopAll);
		public bool Play(string name, PlayMode mode)
		{
			var s = this[name];
			if (s == null) return false;
			Stop();
			s.enabled = true;
			s.time = 0;
			return true;
		}
		public void CrossFade(string name)
		{
			if (!IsPlaying(name)) Play(name);
		}
		public bool IsPlaying(string name) => this[name]?.enabled == true;
		public void Stop() { foreach (var s in States.Values) s.enabled = false; }
		/// <summary>The state playing, for the host's `show`.</summary>
		public string Playing => States.Values.FirstOrDefault(s => s.enabled)?.name;

		internal static void StepAll()
		{
			foreach (var a in Engine.ActiveComponents().OfType<Animation>().Where(a => a.enabled).ToList())
				foreach (var s in a.States.Values.Where(s => s.enabled))
				{
					s.time += Time.deltaTime * s.speed;
					WrapMode mode = s.wrapMode == WrapMode.Default ? a.wrapMode : s.wrapMode;
					if (s.time >= s.length && (mode == WrapMode.Once || mode == WrapMode.Default)) { s.enabled = false; s.time = 0; }
				}
		}
	}
}

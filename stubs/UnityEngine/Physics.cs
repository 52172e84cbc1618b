// Plain stand-in for the Unity engine API that the game's scripts call; not the engine.
// Physics on axis-aligned boxes: sweeps axis by axis, falls, triggers, raycasts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	public struct LayerMask
	{
		public int value;
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", "", "Terrain" };
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		/// <summary>
		/// Only the built-in names in the table resolve and any other name gives -1, while Unity
		/// also resolves layers named in the project's settings.
		/// </summary>
		public static int NameToLayer(string name) { return string.IsNullOrEmpty(name) ? -1 : Array.IndexOf(names, name); }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
		public float distance;
		public Rigidbody rigidbody { get { return collider != null ? collider.Body() : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
		public Rigidbody rigidbody;
		public Vector3 relativeVelocity;
		public Transform transform { get { return gameObject.transform; } }
	}

	public class ControllerColliderHit
	{
		public CharacterController controller;
		public Collider collider;
		public Vector3 point, normal, moveDirection;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.Body(); } }
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		internal Rigidbody Body()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				Rigidbody r = t.GetComponent<Rigidbody>();
				if (r != null) return r;
			}
			return null;
		}
		internal bool Live { get { Rigidbody r = Body(); return enabled && (r == null || r.detectCollisions); } }
		internal bool Solid { get { return !isTrigger && Live; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero, size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				Transform t = transform;
				Vector3 s = Vector3.Scale(size * 0.5f, t.lossyScale);
				Quaternion q = t.rotation;
				Vector3 e = Physics.Abs(q * Vector3.right) * Mathf.Abs(s.x) + Physics.Abs(q * Vector3.up) * Mathf.Abs(s.y) + Physics.Abs(q * Vector3.forward) * Mathf.Abs(s.z);
				return new Bounds(t.TransformPoint(center), e * 2f);
			}
		}
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f, height = 2f, slopeLimit = 45f, stepOffset = 0.3f;
		public Vector3 center = Vector3.zero;
		public Vector3 velocity { get; private set; }
		public bool isGrounded { get; private set; }
		float fall;

		public override Bounds bounds
		{
			get
			{
				Vector3 s = Physics.Abs(transform.lossyScale);
				float r = radius * Mathf.Max(s.x, s.z);
				return new Bounds(transform.TransformPoint(center), new Vector3(r * 2f, Mathf.Max(height * s.y, r * 2f), r * 2f));
			}
		}

		/// <summary>
		/// Sweeps the box from bounds rather than a capsule and never reads slopeLimit or
		/// stepOffset, so unlike Unity it neither climbs steps nor slides off slopes steeper than
		/// the limit.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			List<Physics.Contact> hits = new List<Physics.Contact>();
			CollisionFlags flags;
			Vector3 d = Physics.Sweep(transform, false, bounds, motion, hits, out flags);
			transform.position += d;
			velocity = Time.deltaTime > 0f ? d / Time.deltaTime : Vector3.zero;
			isGrounded = (flags & CollisionFlags.Below) != 0;
			foreach (Physics.Contact h in hits)
				if (this && h.c)
					gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { controller = this, collider = h.c, normal = h.n, point = h.p, moveDirection = motion.normalized }, SendMessageOptions.DontRequireReceiver);
			return flags;
		}

		public bool SimpleMove(Vector3 speed)
		{
			fall = (isGrounded ? 0f : fall) + Physics.gravity.y * Time.deltaTime;
			Move(new Vector3(speed.x, fall, speed.z) * Time.deltaTime);
			return isGrounded;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity = Vector3.zero;
		public bool isKinematic, useGravity = true, detectCollisions = true;
		public int solverIterationCount = 7;
		public float mass = 1f, drag;
		HashSet<Collider> touching = new HashSet<Collider>();

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			float dt = Time.fixedDeltaTime;
			velocity += mode == ForceMode.Force ? force * (dt / mass) : mode == ForceMode.Acceleration ? force * dt : mode == ForceMode.Impulse ? force / mass : force;
		}
		/// <summary>
		/// Sets the transform at once in this stub, while Unity moves the body during the next
		/// physics step.
		/// </summary>
		public void MovePosition(Vector3 position) { transform.position = position; }
		public void MoveRotation(Quaternion rotation) { transform.rotation = rotation; }

		/// <summary>
		/// This stub only moves the body: it never rotates it, ignores mass at contacts, and sends
		/// OnCollisionEnter but never OnCollisionStay or OnCollisionExit, all of which Unity
		/// provides.
		/// </summary>
		internal void Step(float dt)
		{
			if (isKinematic) return;
			if (useGravity) velocity += Physics.gravity * dt;
			if (drag > 0f) velocity *= Mathf.Max(0f, 1f - drag * dt);
			Collider mine = null;
			Bounds box = new Bounds();
			foreach (Component k in GetComponentsInChildren(typeof(Collider)))
			{
				Collider c = (Collider)k;
				if (!c.Solid || c.Body() != this) continue;
				Bounds b = c.bounds;
				if (mine == null) box = b;
				else box.SetMinMax(Physics.Min(box.min, b.min), Physics.Max(box.max, b.max));
				if (mine == null) mine = c;
			}
			Vector3 move = velocity * dt, d = move;
			List<Physics.Contact> hits = new List<Physics.Contact>();
			CollisionFlags flags = CollisionFlags.None;
			if (mine != null) d = Physics.Sweep(transform, true, box, move, hits, out flags);
			List<KeyValuePair<Transform, Vector3>> kids = new List<KeyValuePair<Transform, Vector3>>();
			foreach (Component k in GetComponentsInChildren(typeof(Rigidbody)))
				if (k != this && !((Rigidbody)k).isKinematic) kids.Add(new KeyValuePair<Transform, Vector3>(k.transform, k.transform.position));
			transform.position += d;
			foreach (KeyValuePair<Transform, Vector3> kid in kids) kid.Key.position = kid.Value;
			HashSet<Collider> now = new HashSet<Collider>();
			List<Collision> enter = new List<Collision>();
			foreach (Physics.Contact h in hits)
			{
				Rigidbody other = h.c.Body();
				Vector3 rel = velocity - (other != null ? other.velocity : Vector3.zero);
				float into = Vector3.Dot(velocity, h.n);
				if (into < 0f) velocity -= h.n * into;
				if (now.Add(h.c) && !touching.Contains(h.c)) enter.Add(new Collision { gameObject = h.c.gameObject, collider = h.c, rigidbody = other, relativeVelocity = rel });
			}
			if ((flags & CollisionFlags.Below) != 0)
			{
				Vector3 flat = new Vector3(velocity.x, 0f, velocity.z);
				float sp = flat.magnitude, slow = Mathf.Max(0f, sp - Physics.friction * -Physics.gravity.y * dt);
				if (sp > 0f) velocity = flat * (slow / sp) + Vector3.up * velocity.y;
			}
			touching = now;
			foreach (Collision c in enter)
			{
				if (this) gameObject.SendMessage("OnCollisionEnter", c, SendMessageOptions.DontRequireReceiver);
				if (c.collider) c.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = gameObject, collider = mine, rigidbody = this, relativeVelocity = c.relativeVelocity }, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		internal const float friction = 0.6f, Eps = 1e-3f;
		const int DefaultLayers = ~(1 << 2);
		static HashSet<(Collider, Collider)> pairs = new HashSet<(Collider, Collider)>();

		internal struct Contact { public Collider c; public Vector3 n, p; }
		internal static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }
		internal static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Min(a.z, b.z)); }
		internal static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y), Mathf.Max(a.z, b.z)); }

		// Boxes overlap by more than Eps on every axis but `skip`.
		static bool Over(Vector3 lo, Vector3 hi, Vector3 ol, Vector3 oh, int skip)
		{
			for (int i = 0; i < 3; i++)
				if (i != skip && (ol[i] >= hi[i] - Eps || oh[i] <= lo[i] + Eps)) return false;
			return true;
		}

		static bool Under(Transform t, Transform top)
		{
			for (; t != null; t = t.parent) if (t == top) return true;
			return false;
		}

		// Moves box b by m axis by axis (y, x, z) against solid colliders not owned by `owner`; returns the displacement.
		internal static Vector3 Sweep(Transform owner, bool body, Bounds b, Vector3 m, List<Contact> hits, out CollisionFlags flags)
		{
			flags = CollisionFlags.None;
			List<Collider> obs = new List<Collider>();
			foreach (Collider c in Engine.Live<Collider>())
				if (c.Solid && !Under(c.transform, owner) && !(body && c.transform.root == owner.root && c.Body() != null)) obs.Add(c);
			Vector3 lo = b.min, hi = b.max, d = Vector3.zero;
			List<Bounds> boxes = new List<Bounds>();
			foreach (Collider c in obs)
			{
				Bounds o = c.bounds;
				boxes.Add(o);
				if (Over(lo, hi, o.min, o.max, -1) && o.max.y <= b.center.y && o.max.y - lo.y > d.y)
				{
					d.y = o.max.y - lo.y;
					flags |= CollisionFlags.Below;
					hits.Add(new Contact { c = c, n = Vector3.up, p = new Vector3(b.center.x, o.max.y, b.center.z) });
				}
			}
			for (int i = obs.Count - 1; i >= 0; i--)
				if (Over(lo + d, hi + d, boxes[i].min, boxes[i].max, -1)) { obs.RemoveAt(i); boxes.RemoveAt(i); }
			foreach (int a in new[] { 1, 0, 2 })
			{
				float v = m[a];
				if (v == 0f) continue;
				int hit = -1;
				Vector3 l = lo + d, h = hi + d;
				for (int i = 0; i < obs.Count; i++)
				{
					Vector3 ol = boxes[i].min, oh = boxes[i].max;
					if (!Over(l, h, ol, oh, a)) continue;
					if (v > 0f && ol[a] >= h[a] - Eps) { float g = Mathf.Max(0f, ol[a] - h[a]); if (g <= v) { v = g; hit = i; } }
					else if (v < 0f && oh[a] <= l[a] + Eps) { float g = Mathf.Min(0f, oh[a] - l[a]); if (g >= v) { v = g; hit = i; } }
				}
				d[a] += v;
				if (hit < 0) continue;
				Vector3 n = Vector3.zero;
				n[a] = m[a] > 0f ? -1f : 1f;
				flags |= a != 1 ? CollisionFlags.Sides : m[a] < 0f ? CollisionFlags.Below : CollisionFlags.Above;
				Vector3 p = (lo + hi) * 0.5f + d;
				p[a] = n[a] > 0f ? boxes[hit].max[a] : boxes[hit].min[a];
				hits.Add(new Contact { c = obs[hit], n = n, p = p });
			}
			return d;
		}

		internal static void FixedStep()
		{
			foreach (Rigidbody r in Engine.Live<Rigidbody>()) if (r) r.Step(Time.fixedDeltaTime);
			List<Collider> all = new List<Collider>();
			foreach (Collider c in Engine.Live<Collider>()) if (c.Live) all.Add(c);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (!a.isTrigger && !b.isTrigger || a.gameObject == b.gameObject) continue;
					Rigidbody ra = a.Body(), rb = b.Body();
					if (ra == null && rb == null && !(a is CharacterController) && !(b is CharacterController) || ra != null && ra == rb) continue;
					Bounds x = a.bounds, y = b.bounds;
					if (Over(x.min, x.max, y.min, y.max, -1)) now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
				}
			HashSet<(Collider, Collider)> old = pairs;
			pairs = now;
			foreach ((Collider, Collider) k in now) Send(k, old.Contains(k) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach ((Collider, Collider) k in old)
				if (!now.Contains(k) && Alive(k.Item1) && Alive(k.Item2)) Send(k, "OnTriggerExit");
		}

		static bool Alive(Collider c) { return c && c.Live && c.gameObject.active; }
		static void Send((Collider, Collider) k, string message)
		{
			if (k.Item1 && k.Item2) k.Item1.gameObject.SendMessage(message, k.Item2, SendMessageOptions.DontRequireReceiver);
			if (k.Item1 && k.Item2) k.Item2.gameObject.SendMessage(message, k.Item1, SendMessageOptions.DontRequireReceiver);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity, int layerMask = DefaultLayers)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, distance, layerMask);
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultLayers)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask);
		}
		/// <summary>
		/// Tests each collider's axis-aligned bounds rather than its shape and always skips
		/// triggers, whereas Unity hits the real shape and by default also reports triggers.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultLayers)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			bool got = false;
			foreach (Collider c in Engine.Live<Collider>())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.Solid) continue;
				Bounds b = c.bounds;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				int axis = -1;
				for (int i = 0; i < 3; i++)
				{
					if (Mathf.Abs(dir[i]) < 1e-7f)
					{
						if (origin[i] < b.min[i] || origin[i] > b.max[i]) far = -1f;
						continue;
					}
					float t1 = (b.min[i] - origin[i]) / dir[i], t2 = (b.max[i] - origin[i]) / dir[i];
					if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
					if (t1 > near) { near = t1; axis = i; }
					if (t2 < far) far = t2;
				}
				if (axis < 0 || near < 0f || near > far || near > distance || got && near >= hitInfo.distance) continue;
				Vector3 n = Vector3.zero;
				n[axis] = dir[axis] > 0f ? -1f : 1f;
				hitInfo = new RaycastHit { collider = c, point = origin + dir * near, normal = n, distance = near };
				got = true;
			}
			return got;
		}

		/// <summary>
		/// Checks the box around the capsule against collider bounds and skips triggers, so unlike
		/// Unity's capsule test it can report overlaps at box corners and never reports a trigger.
		/// </summary>
		public static bool CheckCapsule(Vector3 start, Vector3 end, float radius, int layermask = DefaultLayers)
		{
			Vector3 r = Vector3.one * radius, lo = Min(start, end) - r, hi = Max(start, end) + r;
			foreach (Collider c in Engine.Live<Collider>())
			{
				if ((layermask & (1 << c.gameObject.layer)) == 0 || !c.Solid) continue;
				Bounds b = c.bounds;
				if (Over(lo, hi, b.min, b.max, -1)) return true;
			}
			return false;
		}
	}
}

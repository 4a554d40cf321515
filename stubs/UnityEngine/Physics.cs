// Stand-in for the Unity 4 engine (not the engine itself): plain axis-aligned boxes. Bodies move
// in x and y; boxes overlap in all three axes; raycasts find the nearest box.
using System.Collections.Generic;

namespace UnityEngine {

	public class Collider : Component {
		public bool isTrigger { get; set; }
		public bool enabled { get; set; } = true;

		internal virtual Bounds WorldBox { get { return new Bounds(transform.position, Vector3.zero); } }

		internal bool Active { get { return enabled && !IsDead && gameObject.live; } }
	}

	public class BoxCollider : Collider {
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = new Vector3(1, 1, 1);

		internal override Bounds WorldBox {
			get {
				Vector3 s = transform.WorldScale;
				return new Bounds(transform.position + Transform.Scaled(center, s), Transform.Scaled(size, s));
			}
		}
	}

	/// <summary>A 2D box; its depth is the object's z.</summary>
	public class BoxCollider2D : Collider {
		public Vector2 size { get; set; } = new Vector2(1, 1);

		internal override Bounds WorldBox {
			get {
				Vector3 s = transform.WorldScale;
				return new Bounds(transform.position, new Vector3(size.x * s.x, size.y * s.y, 0));
			}
		}
	}

	public class Rigidbody : Component {
		public float mass { get; set; } = 1f;
		public Vector3 velocity { get; set; }
		internal Vector3 force;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		/// <summary>Adds force / mass × 0.02 to the velocity at the next step.</summary>
		public void AddForce(float x, float y, float z) { force = force + new Vector3(x, y, z); }
	}

	public struct RaycastHit {
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit2D {
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }

		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics {
		/// <summary>
		/// Gravity is fixed here, while Unity reads the settable Physics.gravity.
		/// </summary>
		const float Gravity = -9.81f;
		const float StepTime = 0.02f;
		static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();

		internal static void Reset() { _touching = new HashSet<(Collider, Collider)>(); }

		static List<T> All<T>() where T : Component {
			var list = new List<T>();
			foreach (GameObject go in Engine.objects.ToArray()) {
				if (go.destroyed) continue;
				foreach (Component c in go.components) if (c is T t && !c.destroyed) list.Add(t);
			}
			return list;
		}

		static bool Overlap(Bounds a, Bounds b) {
			return a.min.x < b.max.x && a.max.x > b.min.x && a.min.y < b.max.y && a.max.y > b.min.y
				&& a.min.z <= b.max.z && a.max.z >= b.min.z;
		}

		static bool Within(Transform t, Transform root) {
			for (; t != null; t = t._parent) if (t == root) return true;
			return false;
		}

		/// <summary>Moves each body, pushes it out of solid boxes, then tells triggers.</summary>
		internal static void Step() {
			List<BoxCollider> boxes = All<BoxCollider>();
			var touching = new HashSet<(Collider, Collider)>();
			foreach (Rigidbody body in All<Rigidbody>()) {
				if (!body.gameObject.live) continue;
				Vector3 v = body.velocity + body.force / body.mass * StepTime;
				body.force = Vector3.zero;
				// Gravity is added to every live body, while Unity skips bodies that are kinematic
				// or have useGravity off; this stub has neither setting.
				v.y += Gravity * StepTime;
				body.position = body.position + v * StepTime;
				BoxCollider own = body.GetComponent<BoxCollider>();
				if (own == null || !own.Active) { body.velocity = v; continue; }
				foreach (BoxCollider solid in boxes) {
					if (solid.isTrigger || !solid.Active || Within(solid.transform, body.transform)) continue;
					Bounds a = own.WorldBox, b = solid.WorldBox;
					if (!Overlap(a, b)) continue;
					float px = a.center.x < b.center.x ? b.min.x - a.max.x : b.max.x - a.min.x;
					float py = a.center.y < b.center.y ? b.min.y - a.max.y : b.max.y - a.min.y;
					if (System.Math.Abs(px) < System.Math.Abs(py)) {
						body.position = body.position + new Vector3(px, 0, 0);
						v.x = 0;
					}
					else {
						body.position = body.position + new Vector3(0, py, 0);
						v.y = 0;
						// A body pushed up stands on the box: contact friction stops it.
						if (py > 0) v.x = 0;
					}
				}
				body.velocity = v;
				foreach (BoxCollider trigger in boxes) {
					if (!trigger.isTrigger || !trigger.Active || Within(trigger.transform, body.transform)) continue;
					if (Overlap(own.WorldBox, trigger.WorldBox)) touching.Add((own, trigger));
				}
			}
			foreach (var pair in _touching) {
				if (!touching.Contains(pair) && !pair.Item1.IsDead && !pair.Item2.IsDead) Tell(pair, "OnTriggerExit");
			}
			foreach (var pair in touching) {
				Tell(pair, _touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			}
			_touching = touching;
		}

		static void Tell((Collider, Collider) pair, string message) {
			if (!pair.Item1.IsDead) pair.Item1.gameObject.Send(message, pair.Item2, true);
			if (!pair.Item2.IsDead) pair.Item2.gameObject.Send(message, pair.Item1, true);
		}

		/// <summary>Distance along the ray to the box, or -1; a box holding the origin is not hit.</summary>
		static float Hit(Ray ray, Bounds box) {
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				float o = ray.origin[i], d = ray.direction[i], lo = box.min[i], hi = box.max[i];
				if (d == 0) {
					if (o < lo || o > hi) return -1;
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > near) near = t1;
				if (t2 < far) far = t2;
			}
			return near >= 0 && near <= far ? near : -1;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
			return Raycast(new Ray(origin, direction), out hitInfo);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			float best = float.PositiveInfinity;
			// Only box colliders are tested here, while Unity's Raycast tests every kind of 3D
			// collider.
			foreach (BoxCollider box in All<BoxCollider>()) {
				if (!box.Active) continue;
				float d = Hit(ray, box.WorldBox);
				if (d >= 0 && d < best) {
					best = d;
					hitInfo = new RaycastHit { distance = d, collider = box };
				}
			}
			return hitInfo.collider != null;
		}

		/// <summary>The collider, 3D or 2D, under the pointer and nearest the camera.</summary>
		internal static Collider PointerCollider() {
			Camera cam = Camera.main;
			if (cam == null) return null;
			Vector3 p = cam.ScreenToWorldPoint(Input.mousePosition);
			Collider best = null;
			float nearest = float.PositiveInfinity;
			foreach (Collider c in All<Collider>()) {
				if (!c.Active) continue;
				Bounds b = c.WorldBox;
				if (p.x < b.min.x || p.x > b.max.x || p.y < b.min.y || p.y > b.max.y) continue;
				if (b.min.z < nearest) { nearest = b.min.z; best = c; }
			}
			return best;
		}

		internal static RaycastHit2D Raycast2D(Vector2 point, Vector2 direction) {
			var hit = new RaycastHit2D();
			float best = float.PositiveInfinity;
			foreach (BoxCollider2D box in All<BoxCollider2D>()) {
				if (!box.Active) continue;
				Bounds b = box.WorldBox;
				float d;
				if (direction.x == 0 && direction.y == 0) {
					if (point.x < b.min.x || point.x > b.max.x || point.y < b.min.y || point.y > b.max.y) continue;
					d = b.min.z;
				}
				else {
					d = Hit(new Ray(new Vector3(point.x, point.y, b.center.z), direction), b);
					if (d < 0) continue;
				}
				if (d < best) { best = d; hit.collider = box; }
			}
			return hit;
		}
	}

	public static class Physics2D {
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return Physics.Raycast2D(origin, direction); }
	}
}

// Stand-in for the Unity engine: plain 2D physics with circle colliders. Bodies move by their
// velocity, drag slows them, overlaps send trigger or collision messages and solid overlaps are
// pushed apart. No gravity, no rotation by physics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Rigidbody2D : Component {
		public float mass = 1f;
		public float drag;
		public Vector2 velocity;
		internal Vector2 force;

		public void AddForce(Vector2 f) { force += f; }
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;

		public Rigidbody2D attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody2D rb = t.gameObject.GetComponent<Rigidbody2D>();
					if (rb != null) {
						return rb;
					}
				}
				return null;
			}
		}

		internal virtual float worldRadius { get { return 0f; } }

		/// <summary>
		/// The centre is always the object's position: this stub has no collider offset, which
		/// Unity adds to the centre.
		/// </summary>
		internal Vector2 center { get { return transform.position; } }

		public bool OverlapPoint(Vector2 point) { return Vector2.Distance(center, point) <= worldRadius; }
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;

		internal override float worldRadius {
			get {
				Vector3 s = transform.lossyScale;
				return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
			}
		}
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	public struct RaycastHit2D {
		public Vector2 point;
		public float distance;
		public Collider2D collider;
	}

	public static class Physics2D {
		public const int DefaultRaycastLayers = -5;
		public const int AllLayers = -1;

		internal static HashSet<KeyValuePair<Collider2D, Collider2D>> contacts = new HashSet<KeyValuePair<Collider2D, Collider2D>>(new PairComparer());

		class PairComparer : IEqualityComparer<KeyValuePair<Collider2D, Collider2D>> {
			public bool Equals(KeyValuePair<Collider2D, Collider2D> a, KeyValuePair<Collider2D, Collider2D> b) {
				return ReferenceEquals(a.Key, b.Key) && ReferenceEquals(a.Value, b.Value);
			}

			public int GetHashCode(KeyValuePair<Collider2D, Collider2D> p) {
				return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(p.Key) * 31 + System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(p.Value);
			}
		}

		static List<Collider2D> colliders(int layerMask) {
			List<Collider2D> found = new List<Collider2D>();
			foreach (GameObject go in Engine.SceneObjects) {
				if ((layerMask & (1 << go.layer)) == 0) {
					continue;
				}
				foreach (Collider2D c in go.GetComponents<Collider2D>()) {
					if (c.enabled) {
						found.Add(c);
					}
				}
			}
			return found;
		}

		// Every collider the segment crosses, nearest first, with the point where it enters.
		public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers) {
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			Vector2 d = end - start;
			float length = d.magnitude;
			if (length <= 0f) {
				return hits.ToArray();
			}
			Vector2 dir = d / length;
			foreach (Collider2D c in colliders(layerMask)) {
				Vector2 m = start - c.center;
				float r = c.worldRadius;
				float b = Vector2.Dot(m, dir);
				float cc = Vector2.Dot(m, m) - r * r;
				float disc = b * b - cc;
				if (disc < 0f) {
					continue;
				}
				float t = -b - Mathf.Sqrt(disc);
				if (t < 0f) {
					t = cc <= 0f ? 0f : -b + Mathf.Sqrt(disc);
				}
				if (t < 0f || t > length) {
					continue;
				}
				RaycastHit2D hit = new RaycastHit2D();
				hit.point = start + dir * t;
				hit.distance = t;
				hit.collider = c;
				hits.Add(hit);
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers) {
			return colliders(layerMask).Where(c => Vector2.Distance(point, c.center) <= radius + c.worldRadius).ToArray();
		}

		// One fixed step: move the bodies, then send the contact messages and separate solid pairs.
		internal static void step() {
			float dt = Time.fixedDeltaTime;
			foreach (GameObject go in Engine.SceneObjects) {
				Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
				if (rb == null) {
					continue;
				}
				Vector2 v = rb.velocity + rb.force / rb.mass * dt;
				rb.force = Vector2.zero;
				v = v * (1f / (1f + rb.drag * dt));
				rb.velocity = v;
				go.transform.position = go.transform.position + (Vector3)(v * dt);
			}
			List<Collider2D> all = colliders(AllLayers);
			HashSet<KeyValuePair<Collider2D, Collider2D>> now = new HashSet<KeyValuePair<Collider2D, Collider2D>>(new PairComparer());
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Collider2D a = all[i], b = all[j];
					Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || (ra != null && ReferenceEquals(ra, rb))) {
						continue;
					}
					float dist = Vector2.Distance(a.center, b.center);
					if (dist >= a.worldRadius + b.worldRadius + 0.001f) {
						continue;
					}
					KeyValuePair<Collider2D, Collider2D> pair = new KeyValuePair<Collider2D, Collider2D>(a, b);
					now.Add(pair);
					bool trigger = a.isTrigger || b.isTrigger;
					bool entered = !contacts.Contains(pair);
					if (!trigger) {
						separate(a, ra, b, rb, dist);
					}
					contact(a, b, trigger, entered ? "Enter" : "Stay");
				}
			}
			foreach (KeyValuePair<Collider2D, Collider2D> old in contacts) {
				if (!now.Contains(old) && old.Key != null && old.Value != null && old.Key.gameObject.live && old.Value.gameObject.live) {
					contact(old.Key, old.Value, old.Key.isTrigger || old.Value.isTrigger, "Exit");
				}
			}
			contacts = now;
		}

		static void contact(Collider2D a, Collider2D b, bool trigger, string phase) {
			if (trigger) {
				send(a, "OnTrigger" + phase + "2D", b);
				send(b, "OnTrigger" + phase + "2D", a);
			} else {
				send(a, "OnCollision" + phase + "2D", new Collision2D { gameObject = b.gameObject });
				send(b, "OnCollision" + phase + "2D", new Collision2D { gameObject = a.gameObject });
			}
		}

		// To the collider's object, and to its body's object when that is another one.
		static void send(Collider2D to, string message, object arg) {
			if (to == null || !to.gameObject.live) {
				return;
			}
			Engine.sendMessage(to.gameObject, message, arg);
			Rigidbody2D rb = to.attachedRigidbody;
			if (rb != null && rb.gameObject != to.gameObject && rb.gameObject.live) {
				Engine.sendMessage(rb.gameObject, message, arg);
			}
		}

		// Pushes moving bodies out of each other (halves when both move) and stops them going in.
		static void separate(Collider2D a, Rigidbody2D ra, Collider2D b, Rigidbody2D rb, float dist) {
			bool ma = ra != null;
			bool mb = rb != null;
			Vector2 n = dist > 0.0001f ? (b.center - a.center) / dist : Vector2.up;
			float overlap = a.worldRadius + b.worldRadius - dist;
			// Masses play no part here, unlike Unity's solver. For example, radii 0.5 and 0.5 at
			// distance 0.8 overlap by 0.2, so two moving bodies move 0.1 each and a lone moving
			// body moves all 0.2. Only the inward part of each velocity is removed, with no bounce
			// or friction.
			float shareA = ma && mb ? 0.5f : (ma ? 1f : 0f);
			if (ma) {
				ra.transform.position = ra.transform.position - (Vector3)(n * overlap * shareA);
				float vn = Vector2.Dot(ra.velocity, n);
				if (vn > 0f) {
					ra.velocity = ra.velocity - n * vn;
				}
			}
			if (mb) {
				rb.transform.position = rb.transform.position + (Vector3)(n * overlap * (1f - shareA));
				float vn = Vector2.Dot(rb.velocity, -n);
				if (vn > 0f) {
					rb.velocity = rb.velocity + n * vn;
				}
			}
		}
	}
}

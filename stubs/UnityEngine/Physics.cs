// Stand-in for the Unity engine (Unity 4 API), not the engine itself: plain 2D physics. Bodies fall
// and move by their velocity, are stopped by solid colliders without a body, and colliders (circles
// taken as their bounding squares, rotation ignored) send trigger messages and answer ray casts.
using System.Collections.Generic;

namespace UnityEngine {

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float angularVelocity, gravityScale = 1, mass = 1;
		public void AddForce (Vector2 force) { velocity += force / mass * Time.fixedDeltaTime; }
	}

	public abstract class Collider2D : Behaviour {
		public bool isTrigger;
		public Vector2 center;
		internal abstract Vector2 half { get; }

		internal Rect bounds {
			get {
				Vector3 s = transform.lossyScale;
				Vector3 c = transform.position + Vector3.Scale(center, s);
				Vector2 h = half;
				float hx = h.x * Mathf.Abs(s.x), hy = h.y * Mathf.Abs(s.y);
				return new Rect(c.x - hx, c.y - hy, 2 * hx, 2 * hy);
			}
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2 half { get { return size / 2; } }
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
		internal override Vector2 half { get { return new Vector2(radius, radius); } }
	}

	/// <summary>
	/// The hit carries only its collider in this stub, unlike Unity, whose RaycastHit2D also gives
	/// the point, normal and distance of the hit.
	/// </summary>
	public struct RaycastHit2D {
		public Collider2D collider;
		public static implicit operator bool (RaycastHit2D hit) { return hit.collider != null; }
	}

	public struct LayerMask {
		// The project's layer names by number, set by the host.
		public static string[] names = new string[32];
		public int value;
		public static int NameToLayer (string name) { return System.Array.IndexOf(names, name); }
		public static implicit operator int (LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask (int value) { return new LayerMask { value = value }; }
	}

	public static class Physics2D {
		public static Vector2 gravity = new Vector2(0, -9.81f);
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		static List<Collider2D> colliders () {
			List<Collider2D> all = new List<Collider2D>();
			foreach (GameObject go in Engine.scene) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components) if (c is Collider2D col && col.enabled) all.Add(col);
			}
			return all;
		}

		// Solid contacts ignore a sliver of overlap, so a body resting on a platform slides along it.
		static bool overlap (Rect a, Rect b, float sliver = 0) {
			return a.x < b.x + b.width - sliver && b.x < a.x + a.width - sliver && a.y < b.y + b.height - sliver && b.y < a.y + a.height - sliver;
		}

		public static RaycastHit2D Linecast (Vector2 start, Vector2 end, int layerMask = -1) {
			return Raycast(start, end - start, (end - start).magnitude, layerMask);
		}

		// A zero direction finds the collider under the origin; a ray starting inside a collider hits it.
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = -1) {
			RaycastHit2D hit = new RaycastHit2D();
			float best = distance, m = direction.magnitude;
			Vector2 d = m > 0 ? direction / m : Vector2.zero;
			foreach (Collider2D c in colliders()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Rect b = c.bounds;
				float enter = 0, leave = float.MaxValue;
				float[] o = { origin.x, origin.y }, dir = { d.x, d.y }, min = { b.x, b.y }, max = { b.x + b.width, b.y + b.height };
				for (int i = 0; i < 2 && enter <= leave; i++) {
					if (dir[i] == 0) {
						if (o[i] < min[i] || o[i] > max[i]) enter = float.MaxValue;
						continue;
					}
					float t1 = (min[i] - o[i]) / dir[i], t2 = (max[i] - o[i]) / dir[i];
					enter = System.Math.Max(enter, System.Math.Min(t1, t2));
					leave = System.Math.Min(leave, System.Math.Max(t1, t2));
				}
				if (enter <= leave && enter <= best) {
					best = enter;
					hit.collider = c;
				}
			}
			return hit;
		}

		internal static void step () {
			float dt = Time.fixedDeltaTime * Time.timeScale;
			List<Collider2D> all = colliders();
			foreach (GameObject go in Engine.scene.ToArray()) {
				Rigidbody2D body = go.rigidbody2D;
				if (body == null || !go.activeInHierarchy) continue;
				// Only the vertical part of gravity is applied and angularVelocity is never used,
				// unlike Unity, which applies the whole gravity vector and turns bodies by their
				// angular velocity.
				body.velocity.y += gravity.y * body.gravityScale * dt;
				move(body, new Vector2(body.velocity.x * dt, 0), all);
				move(body, new Vector2(0, body.velocity.y * dt), all);
			}
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Collider2D a = all[i], b = all[j];
					if ((a.isTrigger || b.isTrigger) && (a.rigidbody2D != null || b.rigidbody2D != null) && a.gameObject != b.gameObject && overlap(a.bounds, b.bounds)) now.Add((a, b));
				}
			}
			foreach ((Collider2D a, Collider2D b) in now) {
				string message = touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
				tell(a, b, message);
				tell(b, a, message);
			}
			foreach ((Collider2D a, Collider2D b) in touching) {
				if (now.Contains((a, b)) || !a.gameObject || !b.gameObject) continue;
				tell(a, b, "OnTriggerExit2D");
				tell(b, a, "OnTriggerExit2D");
			}
			touching = now;
		}

		static void tell (Collider2D self, Collider2D other, string message) {
			foreach (Component c in self.gameObject.components.ToArray()) {
				if (c is MonoBehaviour b && b.enabled && self.gameObject.activeInHierarchy) b.send(message, other);
			}
		}

		// Moves a body along one axis and pushes it back out of any solid collider it ran into.
		static void move (Rigidbody2D body, Vector2 d, List<Collider2D> all) {
			body.transform.position += (Vector3)d;
			Collider2D mine = body.collider2D;
			if (mine == null || mine.isTrigger || (d.x == 0 && d.y == 0)) return;
			foreach (Collider2D c in all) {
				// Colliders that have a body of their own never stop this body, and no
				// OnCollisionEnter2D messages are sent, unlike Unity, where dynamic bodies collide
				// with each other and solid contacts send collision messages.
				if (c.isTrigger || c.rigidbody2D != null || c.gameObject == body.gameObject) continue;
				Rect a = mine.bounds, b = c.bounds;
				if (!overlap(a, b, 0.001f)) continue;
				if (d.x > 0) body.transform.position -= new Vector3(a.x + a.width - b.x, 0, 0);
				else if (d.x < 0) body.transform.position += new Vector3(b.x + b.width - a.x, 0, 0);
				else if (d.y > 0) body.transform.position -= new Vector3(0, a.y + a.height - b.y, 0);
				else body.transform.position += new Vector3(0, b.y + b.height - a.y, 0);
				if (d.x != 0) body.velocity.x = 0;
				else body.velocity.y = 0;
			}
		}
	}
}

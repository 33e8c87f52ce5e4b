// Stand-in for Unity's 2D physics (UnityEngine): bodies keep their values; colliders send trigger/collision messages on overlap.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D { Force }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
		public float mass { get; set; } = 1f;
		public bool simulated { get; set; } = true;
		public Vector2 worldCenterOfMass { get { return transform.position; } }
		// No forces here: nothing moves a body, and nothing reads its velocity.
		public void AddForce(Vector2 force) { }
		public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force) { }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
		internal virtual Vector2 Size { get { return Vector2.zero; } }
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector2 size = Size;
				return new Bounds(transform.position, new Vector3(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y), 0));
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		internal override Vector2 Size { get { return size; } }
	}

	public class BoxCollider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static readonly string[] messages = { "OnTriggerEnter2D", "OnTriggerExit2D", "OnCollisionEnter2D", "OnCollisionExit2D" };

		// Nothing is there to hit: no ray finds a collider.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -5) { return new RaycastHit2D(); }

		static bool Listens(GameObject go)
		{
			foreach (Component c in go.components)
				if (c is MonoBehaviour mb) foreach (string m in messages) if (Engine.FindMethod(mb.GetType(), m) != null) return true;
			return false;
		}
		static bool On(Collider2D c) { return c != null && c.enabled && c.gameObject.activeInHierarchy; }

		// Each frame: pairs whose bounds start or stop overlapping get the Enter/Exit messages (trigger if either is one).
		internal static void Step()
		{
			var all = new List<Collider2D>();
			foreach (GameObject go in Engine.Objects) if (go.activeInHierarchy) foreach (Component c in go.components) if (c is Collider2D col && col.enabled) all.Add(col);
			var now = new HashSet<(Collider2D, Collider2D)>();
			foreach (Collider2D a in all.Where(c => Listens(c.gameObject)))
			{
				Bounds ab = a.bounds;
				foreach (Collider2D b in all)
					if (b.gameObject != a.gameObject && ab.Intersects(b.bounds))
						now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
			}
			foreach (var p in now.Where(p => !touching.Contains(p)).ToList()) Send(p.Item1, p.Item2, true);
			foreach (var p in touching.Where(p => !now.Contains(p)).ToList()) Send(p.Item1, p.Item2, false);
			touching.Clear();
			touching.UnionWith(now);
		}
		// An object destroyed while touching gets its exits then, while it still holds its components (as Unity's callbacksOnDisable).
		internal static void Destroying(GameObject go)
		{
			foreach (var p in touching.Where(p => p.Item1.gameObject == go || p.Item2.gameObject == go).ToList()) { touching.Remove(p); Send(p.Item1, p.Item2, false); }
		}
		static void Send(Collider2D a, Collider2D b, bool enter)
		{
			if (a.isTrigger || b.isTrigger)
			{
				string m = enter ? "OnTriggerEnter2D" : "OnTriggerExit2D";
				if (On(a) || !enter) a.gameObject.SendMessage(m, b, SendMessageOptions.DontRequireReceiver);
				if (On(b) || !enter) b.gameObject.SendMessage(m, a, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				string m = enter ? "OnCollisionEnter2D" : "OnCollisionExit2D";
				a.gameObject.SendMessage(m, new Collision2D { collider = b }, SendMessageOptions.DontRequireReceiver);
				b.gameObject.SendMessage(m, new Collision2D { collider = a }, SendMessageOptions.DontRequireReceiver);
			}
		}
		internal static void Reset() { touching.Clear(); }
	}
}

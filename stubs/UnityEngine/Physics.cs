// Stand-in for the engine's physics, plain: colliders as world boxes, raycasts, triggers and particle
// hits. Nothing blocks a move and nothing falls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal virtual Bounds LocalBox() { return new Bounds(Vector3.zero, Vector3.one); }

		/// <summary>
		/// The local box placed and scaled by the transform, as an axis-aligned world box.
		/// </summary>
		internal Bounds bounds { get { return Physics.WorldBox(transform, LocalBox()); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Bounds LocalBox() { return new Bounds(center, size); }
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		internal override Bounds LocalBox() { return new Bounds(center, new Vector3(2 * radius, Math.Max(height, 2 * radius), 2 * radius)); }
		public void Move(Vector3 motion) { transform.position += motion; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		internal static Bounds WorldBox(Transform t, Bounds local)
		{
			Vector3 min = Vector3.one * float.MaxValue, max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = local.center + Vector3.Scale(local.extents, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1));
				Vector3 p = t.TransformPoint(corner);
				min = Vector3.Min(min, p);
				max = Vector3.Max(max, p);
			}
			return new Bounds((min + max) / 2, max - min);
		}

		static Collider[] Colliders()
		{
			return Engine.Active().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToArray();
		}

		static bool Contains(Bounds b, Vector3 p)
		{
			for (int i = 0; i < 3; i++) if (p[i] < b.min[i] || p[i] > b.max[i]) return false;
			return true;
		}

		/// <summary>
		/// The nearest enabled collider of an active object that the ray meets within maxDistance and
		/// the layer mask, skipping any collider the ray starts inside.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -1)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction.normalized;
			if (d == Vector3.zero) return false;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.bounds;
				if (Contains(b, origin)) continue;
				float near = 0, far = maxDistance;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					if (Math.Abs(d[i]) < 1E-09f)
					{
						if (origin[i] < b.min[i] || origin[i] > b.max[i]) near = float.MaxValue;
						continue;
					}
					float t1 = (b.min[i] - origin[i]) / d[i], t2 = (b.max[i] - origin[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near < hitInfo.distance)
					hitInfo = new RaycastHit { point = origin + d * near, distance = near, collider = c };
			}
			return hitInfo.collider != null;
		}

		static float Distance(Bounds b, Vector3 p)
		{
			return (Vector3.Max(b.min, Vector3.Min(b.max, p)) - p).magnitude;
		}

		/// <summary>
		/// One fixed step: trigger enter and stay messages, then particle hits.
		/// </summary>
		internal static void Step()
		{
			Collider[] all = Colliders();
			var now = new HashSet<KeyValuePair<Collider, Collider>>();
			foreach (Collider trigger in all.Where(c => c.isTrigger))
			{
				Bounds b = trigger.bounds;
				foreach (Collider other in all)
				{
					if (other.gameObject == trigger.gameObject || !Overlap(b, other.bounds)) continue;
					var pair = new KeyValuePair<Collider, Collider>(trigger, other);
					now.Add(pair);
					Engine.Send(trigger.gameObject, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter", other);
				}
			}
			touching = now;
			foreach (ParticleSystem s in Engine.Active().SelectMany(g => g.GetComponents<ParticleSystem>()).ToArray())
			{
				if (!s.enableEmission) continue;
				if (s.started < 0) s.started = Time.time;
				if (Time.time - s.started > s.startLifetime) continue;
				foreach (Collider c in all)
					if (c.gameObject != s.gameObject && c.gameObject.activeInHierarchy && Distance(c.bounds, s.transform.position) <= s.startSpeed * s.startLifetime)
						Engine.Send(s.gameObject, "OnParticleCollision", c.gameObject);
			}
		}

		static bool Overlap(Bounds a, Bounds b)
		{
			for (int i = 0; i < 3; i++) if (a.max[i] < b.min[i] || b.max[i] < a.min[i]) return false;
			return true;
		}
	}

	/// <summary>Keeps its values; nothing moves it.</summary>
	public class Rigidbody : Component
	{
		public float drag, angularDrag, mass = 1;
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) { }
	}

	/// <summary>
	/// Emits while enableEmission is on, for startLifetime seconds from when it started; its hits reach
	/// startSpeed * startLifetime.
	/// </summary>
	public class ParticleSystem : Component
	{
		bool emission = true;
		internal float started = -1;
		public float startSpeed = 5, startLifetime = 5;
		public bool enableEmission
		{
			get { return emission; }
			set { if (value && !emission) started = -1; emission = value; }
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material m_material;
		public Material material { get { return m_material ?? (m_material = new Material()); } }
		/// <summary>A unit box placed and scaled by the transform.</summary>
		public Bounds bounds { get { return Physics.WorldBox(transform, new Bounds(Vector3.zero, Vector3.one)); } }
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
	}
}

// Stand-in for the Unity engine: box colliders, rays, and plain rigid bodies. A body with wheel colliders
// is driven by their torques and steer angle; any other body falls unless it rests on a box right below,
// and rides along with a moving body under it up to a grip limit. Boxes ignore rotation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum CollisionDetectionMode { Discrete, Continuous }
	public enum RigidbodyInterpolation { None, Interpolate }

	public class Collider : Component
	{
		static int ids;
		internal int id = ++ids;
		public bool isTrigger;

		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.gameObject.rigidbody != null)
						return t.gameObject.rigidbody;
				return null;
			}
		}

		internal virtual bool Box(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override bool Box(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale, c = transform.position + Vector3.Scale(s, center), h = Vector3.Scale(s, size) / 2;
			h = new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z));
			min = c - h;
			max = c + h;
			return true;
		}
	}

	public class WheelCollider : Collider
	{
		public float motorTorque, brakeTorque, steerAngle, rpm, radius = 0.5f;
	}

	public struct WheelHit { }

	public class Rigidbody : Component
	{
		/// <summary>
		/// Mass affects only wheel driving and drag is never read, unlike Unity, where both shape
		/// every body's motion.
		/// </summary>
		public float mass = 1, drag;
		public Vector3 centerOfMass;
		/// <summary>
		/// Neither the detection mode nor interpolation is read, unlike Unity.
		/// </summary>
		public CollisionDetectionMode collisionDetectionMode;
		public RigidbodyInterpolation interpolation;
		internal Vector3 velocity, last;
		internal float speed;
		internal bool placed;
	}

	public struct ContactPoint
	{
		public Collider thisCollider, otherCollider;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		const float Gravity = 9.81f, Grip = 6f, Slide = 2f, BrakeStop = 10f, Touch = 0.01f;
		internal static HashSet<Tuple<Collider, Collider>> contacts = new HashSet<Tuple<Collider, Collider>>();

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, float.MaxValue); }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			hit.distance = float.MaxValue;
			direction = direction.normalized;
			foreach (Collider c in Colliders())
			{
				Vector3 min, max;
				c.Box(out min, out max);
				float near = 0, far = float.MaxValue;
				bool inside = true, miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					float o = Axis(origin, i), d = Axis(direction, i), lo = Axis(min, i), hi = Axis(max, i);
					inside &= o >= lo && o <= hi;
					if (Math.Abs(d) < 1e-9)
						miss = o < lo || o > hi;
					else
					{
						float t1 = (lo - o) / d, t2 = (hi - o) / d;
						near = Math.Max(near, Math.Min(t1, t2));
						far = Math.Min(far, Math.Max(t1, t2));
						miss = near > far;
					}
				}
				if (!miss && !inside && near <= maxDistance && near < hit.distance)
				{
					hit.collider = c;
					hit.distance = near;
					hit.point = origin + direction * near;
				}
			}
			return hit.collider != null;
		}

		static float Axis(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

		// Active box colliders (wheel colliders are left out).
		static List<Collider> Colliders()
		{
			return Host.Active().SelectMany(g => g.components.OfType<Collider>()).Where(c => !(c is WheelCollider)).ToList();
		}

		static bool Overlap(Collider a, Collider b, float margin, bool withY)
		{
			Vector3 amin, amax, bmin, bmax;
			a.Box(out amin, out amax);
			b.Box(out bmin, out bmax);
			return amin.x <= bmax.x + margin && bmin.x <= amax.x + margin && amin.z <= bmax.z + margin && bmin.z <= amax.z + margin
				&& (!withY || (amin.y <= bmax.y + margin && bmin.y <= amax.y + margin));
		}

		static float Top(Collider c) { Vector3 min, max; c.Box(out min, out max); return max.y; }

		internal static void Step()
		{
			List<Collider> colliders = Colliders();
			var bodies = Host.Active().Select(g => g.rigidbody).Where(b => b != null).Select(b => new { b, wheels = Wheels(b.transform) });
			// Driven bodies move first, so that what rides on them sees their new velocity.
			foreach (var body in bodies.OrderBy(x => x.wheels.Count == 0).ToList())
			{
				Rigidbody b = body.b;
				List<WheelCollider> wheels = body.wheels;
				Collider own = colliders.FirstOrDefault(c => c.gameObject == b.gameObject);
				List<Collider> others = colliders.Where(c => !c.isTrigger && c.attachedRigidbody != b).ToList();
				if (wheels.Count > 0)
					Drive(b, wheels, others);
				else if (own != null)
					Fall(b, own, others);
			}
			Touching(colliders);
		}

		static List<WheelCollider> Wheels(Transform parent)
		{
			List<WheelCollider> found = new List<WheelCollider>();
			foreach (Transform t in parent.children.Where(t => t.gameObject.activeSelf))
			{
				found.AddRange(t.gameObject.components.OfType<WheelCollider>());
				found.AddRange(Wheels(t));
			}
			return found;
		}

		static void Drive(Rigidbody b, List<WheelCollider> wheels, List<Collider> others)
		{
			Transform t = b.transform;
			float dt = Time.deltaTime, motor = wheels.Sum(w => w.motorTorque), r = wheels[0].radius;
			if (wheels.Any(w => w.brakeTorque > 0))
				b.speed = Mathf.MoveTowards(b.speed, 0, BrakeStop * dt);
			else
			{
				b.speed += (motor / (b.mass * r) - 0.5f * b.speed) * dt;
				if (motor == 0)
					b.speed = Mathf.MoveTowards(b.speed, 0, 0.3f * dt);
			}
			float steer = wheels.Select(w => w.steerAngle).OrderByDescending(Math.Abs).First();
			t.Rotate(0, steer * b.speed * dt * 0.5f, 0);
			Vector3 p = t.position;
			bool ground = others.Any(c =>
			{
				Vector3 min, max;
				c.Box(out min, out max);
				return p.x >= min.x && p.x <= max.x && p.z >= min.z && p.z <= max.z && max.y <= p.y + 0.1f && max.y >= p.y - 1;
			});
			b.velocity = t.forward * b.speed + new Vector3(0, ground ? 0 : b.velocity.y - Gravity * dt, 0);
			t.position = p + b.velocity * dt;
			foreach (WheelCollider w in wheels)
				w.rpm = b.speed / (2 * Mathf.PI * r) * 60;
		}

		static void Fall(Rigidbody b, Collider own, List<Collider> others)
		{
			float dt = Time.deltaTime;
			Transform t = b.transform;
			Vector3 p = t.position, prev = b.placed ? b.last : p, min, max;
			t.position = prev;
			own.Box(out min, out max);
			float bottom = min.y;
			Collider support = others.FirstOrDefault(c => Math.Abs(Top(c) - bottom) <= 0.05f && Overlap(c, own, 0, false));
			Vector3 next;
			if (support != null)
			{
				Rigidbody s = support.attachedRigidbody;
				Vector3 sv = s == null ? Vector3.zero : new Vector3(s.velocity.x, 0, s.velocity.z), v = new Vector3(b.velocity.x, 0, b.velocity.z);
				if ((sv - v).magnitude <= Grip * dt)
				{
					b.velocity = sv;
					next = (p - prev).magnitude > 1e-5f ? p : prev + sv * dt;
				}
				else
				{
					Vector3 d = sv - v;
					b.velocity = v + d.normalized * Slide * dt;
					next = prev + b.velocity * dt;
				}
				next.y = prev.y + Top(support) - bottom;
			}
			else
			{
				b.velocity = b.velocity + new Vector3(0, -Gravity * dt, 0);
				next = prev + b.velocity * dt;
				float drop = next.y - prev.y;
				Collider land = others.FirstOrDefault(c => Top(c) <= bottom + 0.001f && Top(c) >= bottom + drop && Overlap(c, own, 0, false));
				if (land != null)
				{
					next.y = prev.y + (Top(land) - bottom);
					b.velocity = new Vector3(b.velocity.x, 0, b.velocity.z);
				}
			}
			t.position = next;
			b.last = next;
			b.placed = true;
		}

		// Contacts between boxes (touching counts) of which one has a body, and triggers.
		static void Touching(List<Collider> colliders)
		{
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.id > b.id) { Collider x = a; a = b; b = x; }
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					bool trigger = a.isTrigger || b.isTrigger;
					// A trigger pair fires even when neither collider has a rigidbody, unlike
					// Unity, which needs a rigidbody on one of them.
					if ((!trigger && ra == null && rb == null) || (ra != null && ra == rb) || !Overlap(a, b, Touch, true))
						continue;
					Tuple<Collider, Collider> pair = Tuple.Create(a, b);
					now.Add(pair);
					bool first = !contacts.Contains(pair);
					// Only OnTriggerEnter is sent; Unity also sends OnTriggerStay and
					// OnTriggerExit.
					if (trigger)
					{
						if (first)
						{
							Send(a, b, "OnTriggerEnter", b);
							Send(b, a, "OnTriggerEnter", a);
						}
					}
					else
					{
						Send(a, b, first ? "OnCollisionEnter" : "OnCollisionStay", null);
						Send(b, a, first ? "OnCollisionEnter" : "OnCollisionStay", null);
					}
				}
			}
			foreach (Tuple<Collider, Collider> gone in contacts.Where(p => !now.Contains(p) && !p.Item1.isTrigger && !p.Item2.isTrigger))
			{
				Send(gone.Item1, gone.Item2, "OnCollisionExit", null);
				Send(gone.Item2, gone.Item1, "OnCollisionExit", null);
			}
			contacts = now;
		}

		static void Send(Collider self, Collider other, string message, object arg)
		{
			if (!self.gameObject.activeInHierarchy)
				return;
			object value = arg ?? new Collision { collider = other, contacts = new[] { new ContactPoint { thisCollider = self, otherCollider = other } } };
			List<GameObject> targets = new List<GameObject> { self.gameObject };
			Rigidbody body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject)
				targets.Add(body.gameObject);
			foreach (MonoBehaviour m in targets.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
				m.Call(message, value);
		}
	}
}

// Stand-in for the Unity engine's physics: every collider is a box at its transform's position,
// localScale in size. Raycast finds the nearest box a ray enters; each frame, boxes that begin to
// overlap send OnTriggerEnter or OnCollisionEnter. No forces or gravity are simulated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public bool isKinematic;
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}

	public class Collision
	{
		public ContactPoint[] contacts;
		public Vector3 relativeVelocity;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>Each overlapping pair, and whether it was a trigger pair when it was last sent.</summary>
		static readonly Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>();

		static List<Collider> Active() => Engine.objects.Where(o => o.activeInHierarchy)
			.Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();

		static Vector3 Min(Collider c) => c.transform.position - c.transform.localScale / 2;
		static Vector3 Max(Collider c) => c.transform.position + c.transform.localScale / 2;

		/// <summary>The nearest box that the ray enters within maxDistance; a box that holds the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			float nearest = maxDistance;
			foreach (var c in Active())
			{
				Vector3 min = Min(c), max = Max(c);
				float enter = 0, exit = float.MaxValue;
				for (int axis = 0; axis < 3; axis++)
				{
					if (direction[axis] == 0)
					{
						if (origin[axis] < min[axis] || origin[axis] > max[axis])
							enter = float.MaxValue;
						continue;
					}
					float a = (min[axis] - origin[axis]) / direction[axis], b = (max[axis] - origin[axis]) / direction[axis];
					enter = Math.Max(enter, Math.Min(a, b));
					exit = Math.Min(exit, Math.Max(a, b));
				}
				if (enter > 0 && enter <= exit && enter <= nearest)
				{
					nearest = enter;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}

		/// <summary>Sends the events of the pairs that began to overlap, or whose trigger became solid, since the last frame.</summary>
		internal static void Step()
		{
			var all = Active();
			var velocity = new Dictionary<Collider, Vector3>();
			foreach (var c in all)
			{
				velocity[c] = Time.deltaTime > 0 ? (c.transform.position - c.transform.last) / Time.deltaTime : Vector3.zero;
				c.transform.last = c.transform.position;
			}
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					Vector3 low = Max(Min(a), Min(b)), high = Min(Max(a), Max(b));
					if (low.x >= high.x || low.y >= high.y || low.z >= high.z)
					{
						touching.Remove((a, b));
						continue;
					}
					bool trigger = a.isTrigger || b.isTrigger;
					if (touching.TryGetValue((a, b), out bool wasTrigger) && (trigger || !wasTrigger))
						continue;
					touching[(a, b)] = trigger;
					if (trigger)
					{
						Send(a, "OnTriggerEnter", b);
						Send(b, "OnTriggerEnter", a);
						continue;
					}
					var point = (low + high) / 2;
					var relative = velocity[a] - velocity[b];
					Send(a, "OnCollisionEnter", Hit(point, a.transform.position - b.transform.position, relative));
					Send(b, "OnCollisionEnter", Hit(point, b.transform.position - a.transform.position, -relative));
				}
		}

		static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));
		static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));

		static Collision Hit(Vector3 point, Vector3 away, Vector3 relativeVelocity) => new Collision
		{
			contacts = new[] { new ContactPoint { point = point, normal = away.magnitude > 0 ? away / away.magnitude : away } },
			relativeVelocity = relativeVelocity,
		};

		static void Send(Collider to, string message, object argument)
		{
			foreach (var behaviour in to.gameObject.components.OfType<MonoBehaviour>().ToList())
				Engine.Call(behaviour, message, argument);
		}
	}
}

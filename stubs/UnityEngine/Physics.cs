// Stand-in for UnityEngine.Physics, Collider, BoxCollider, SphereCollider, Ray, RaycastHit and LayerMask:
// oriented boxes and spheres in world space from their transforms (position, rotation, lossy scale), ray
// casts, and the trigger events of overlapping colliders. No rigid bodies, no forces.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		/// <summary>The pairs of colliders that overlapped at the last step.</summary>
		internal static List<Collider[]> overlaps = new List<Collider[]>();

		/// <summary>The nearest enabled collider (of an active scene object) the ray enters within distance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float nearest = distance;
			foreach (Collider c in Live())
			{
				float d;
				if (c.Cast(ray, out d) && d <= nearest)
				{
					nearest = d;
					hitInfo.hit = c;
				}
			}
			return hitInfo.hit != null;
		}

		/// <summary>
		/// Called by Engine.Step each frame: for each pair of overlapping colliders of which one is a trigger,
		/// OnTriggerEnter when the overlap begins, OnTriggerStay while it lasts, OnTriggerExit when it ends
		/// (also when a side is disabled, deactivated or destroyed), to the scripts of both objects.
		/// </summary>
		internal static void Simulate()
		{
			List<Collider> live = Live();
			List<Collider[]> now = new List<Collider[]>();
			for (int i = 0; i < live.Count; i++)
			{
				for (int j = i + 1; j < live.Count; j++)
				{
					Collider a = live[i];
					Collider b = live[j];
					if (a.go != b.go && (a.isTrigger || b.isTrigger) && Overlap(a, b))
					{
						now.Add(new Collider[] { a, b });
					}
				}
			}
			List<Collider[]> before = overlaps;
			overlaps = now;
			foreach (Collider[] p in before)
			{
				if (!Has(now, p))
				{
					Send(p, "OnTriggerExit");
				}
			}
			foreach (Collider[] p in now)
			{
				Send(p, Has(before, p) ? "OnTriggerStay" : "OnTriggerEnter");
			}
		}

		static List<Collider> Live()
		{
			return new List<Collider>(Array.FindAll((Collider[])Object.FindObjectsOfType(typeof(Collider)), c => c.enabled));
		}

		static bool Has(List<Collider[]> pairs, Collider[] p)
		{
			return pairs.Exists(q => (ReferenceEquals(q[0], p[0]) && ReferenceEquals(q[1], p[1])) || (ReferenceEquals(q[0], p[1]) && ReferenceEquals(q[1], p[0])));
		}

		static void Send(Collider[] p, string message)
		{
			for (int k = 0; k < 2; k++)
			{
				if (!p[k].go.destroyed)
				{
					p[k].go.SendMessage(message, p[1 - k]);
				}
			}
		}

		static bool Overlap(Collider a, Collider b)
		{
			if (a is SphereCollider)
			{
				Collider t = a;
				a = b;
				b = t;
			}
			float rb = 0;
			Vector3 cb = b is SphereCollider ? ((SphereCollider)b).World(out rb) : Vector3.zero;
			if (a is SphereCollider)
			{
				float ra;
				Vector3 ca = ((SphereCollider)a).World(out ra);
				return (ca - cb).magnitude <= ra + rb;
			}
			Box box = ((BoxCollider)a).World();
			return b is SphereCollider ? (cb - box.Closest(cb)).magnitude <= rb : Separate(box, ((BoxCollider)b).World());
		}

		/// <summary>Separating-axis test: no face normal of either box and no cross of their edges parts them.</summary>
		static bool Separate(Box a, Box b)
		{
			List<Vector3> axes = new List<Vector3>(a.u);
			axes.AddRange(b.u);
			foreach (Vector3 i in a.u)
			{
				foreach (Vector3 j in b.u)
				{
					axes.Add(new Vector3(i.y * j.z - i.z * j.y, i.z * j.x - i.x * j.z, i.x * j.y - i.y * j.x));
				}
			}
			foreach (Vector3 l in axes)
			{
				if (Vector3.Dot(l, l) > 1E-08f && Math.Abs(Vector3.Dot(b.c - a.c, l)) > a.Extent(l) + b.Extent(l))
				{
					return false;
				}
			}
			return true;
		}
	}

	/// <summary>An oriented box in world space: centre, unit axes, half extents along them.</summary>
	internal struct Box
	{
		internal Vector3 c;
		internal Vector3[] u;
		internal float[] h;

		/// <summary>Half the box's length along the axis l (scaled by l's length).</summary>
		internal float Extent(Vector3 l)
		{
			return h[0] * Math.Abs(Vector3.Dot(u[0], l)) + h[1] * Math.Abs(Vector3.Dot(u[1], l)) + h[2] * Math.Abs(Vector3.Dot(u[2], l));
		}

		internal Vector3 Closest(Vector3 p)
		{
			Vector3 q = c;
			for (int i = 0; i < 3; i++)
			{
				q = q + u[i] * Math.Max(-h[i], Math.Min(h[i], Vector3.Dot(p - c, u[i])));
			}
			return q;
		}
	}

	public abstract class Collider : Component
	{
		bool on = true;
		bool trigger;

		public bool enabled
		{
			get { return on; }
			set { on = value; }
		}

		public bool isTrigger
		{
			get { return trigger; }
			set { trigger = value; }
		}

		/// <summary>Where the ray enters this collider; a ray that starts inside does not hit it.</summary>
		internal abstract bool Cast(Ray ray, out float distance);
	}

	public class BoxCollider : Collider
	{
		Vector3 boxCenter;
		Vector3 boxSize = Vector3.one;

		public Vector3 center
		{
			get { return boxCenter; }
			set { boxCenter = value; }
		}

		public Vector3 size
		{
			get { return boxSize; }
			set { boxSize = value; }
		}

		internal Box World()
		{
			Transform t = transform;
			Matrix3 r = t.WorldRotation;
			Vector3 s = Vector3.Scale(boxSize, t.lossyScale);
			Box b = new Box();
			b.c = t.TransformPoint(boxCenter);
			b.u = new Vector3[] { r * new Vector3(1, 0, 0), r * new Vector3(0, 1, 0), r * new Vector3(0, 0, 1) };
			b.h = new float[] { Math.Abs(s.x) / 2, Math.Abs(s.y) / 2, Math.Abs(s.z) / 2 };
			return b;
		}

		internal override bool Cast(Ray ray, out float distance)
		{
			Box b = World();
			float near = float.NegativeInfinity;
			float far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float o = Vector3.Dot(ray.origin - b.c, b.u[i]);
				float v = Vector3.Dot(ray.direction, b.u[i]);
				if (Math.Abs(v) < 1E-06f)
				{
					if (Math.Abs(o) > b.h[i])
					{
						far = float.NegativeInfinity;
					}
				}
				else
				{
					float t1 = (-b.h[i] - o) / v;
					float t2 = (b.h[i] - o) / v;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
			}
			distance = near;
			return near >= 0 && near <= far;
		}
	}

	public class SphereCollider : Collider
	{
		Vector3 sphereCenter;
		float sphereRadius = 0.5f;

		public Vector3 center
		{
			get { return sphereCenter; }
			set { sphereCenter = value; }
		}

		public float radius
		{
			get { return sphereRadius; }
			set { sphereRadius = value; }
		}

		/// <summary>The centre in world space, and the radius scaled by the largest axis of the lossy scale.</summary>
		internal Vector3 World(out float r)
		{
			Vector3 s = transform.lossyScale;
			r = sphereRadius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			return transform.TransformPoint(sphereCenter);
		}

		internal override bool Cast(Ray ray, out float distance)
		{
			float r;
			Vector3 m = ray.origin - World(out r);
			float b = Vector3.Dot(m, ray.direction);
			float disc = b * b - Vector3.Dot(m, m) + r * r;
			distance = -b - (float)Math.Sqrt(Math.Max(disc, 0));
			return disc >= 0 && distance >= 0;
		}
	}

	public struct Ray
	{
		Vector3 from;
		Vector3 dir;

		public Ray(Vector3 origin, Vector3 direction)
		{
			from = origin;
			dir = direction.normalized;
		}

		public Vector3 origin { get { return from; } }
		public Vector3 direction { get { return dir; } }
	}

	public struct RaycastHit
	{
		internal Collider hit;

		public Collider collider { get { return hit; } }
	}

	public struct LayerMask
	{
		static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water" };

		/// <summary>The engine's built-in layers; -1 for any other name.</summary>
		public static int NameToLayer(string layerName)
		{
			return Array.IndexOf(builtIn, layerName);
		}
	}
}

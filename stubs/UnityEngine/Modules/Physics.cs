// Stand-in for UnityEngine.Physics and RaycastHit (Unity engine): rays and spheres tested against the world bounds of active colliders, nearest first.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
	}

	public static class Physics
	{
		// Every layer but "Ignore Raycast".
		private const int DefaultRaycastLayers = ~(1 << 2);

		private static IEnumerable<Collider> Colliders(int layerMask)
		{
			return StubEngine.RootObjects.SelectMany(g => g.GetComponentsInChildren<Collider>()).Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0);
		}

		// Slab test of a ray against a box grown by radius. A ray starting inside misses; a sphere starting
		// inside hits at distance 0 with point zero.
		private static bool Hit(Collider c, Vector3 origin, Vector3 dir, float radius, float maxDistance, out RaycastHit hit)
		{
			hit = default;
			Bounds b = c.bounds;
			Vector3 lo = b.min - Vector3.one * radius, hi = b.max + Vector3.one * radius;
			float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z }, l = { lo.x, lo.y, lo.z }, h = { hi.x, hi.y, hi.z };
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = 0;
			for (int i = 0; i < 3; i++)
			{
				if (System.MathF.Abs(d[i]) < 1e-12f)
				{
					if (o[i] < l[i] || o[i] > h[i])
						return false;
					continue;
				}
				float t1 = (l[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
				if (t1 > t2)
					(t1, t2) = (t2, t1);
				if (t1 > tmin)
				{
					tmin = t1;
					axis = i;
				}
				tmax = System.MathF.Min(tmax, t2);
			}
			if (tmin > tmax || tmax < 0f || tmin > maxDistance)
				return false;
			if (tmin < 0f)
			{
				hit = new RaycastHit { collider = c, normal = -dir };
				return radius > 0f;
			}
			float[] n = new float[3];
			n[axis] = d[axis] > 0f ? -1f : 1f;
			// For a sphere cast, the point is the sphere's centre at contact, not the surface
			// point Unity reports. Near edges and corners the grown box also reports hits earlier
			// than a true sphere sweep would.
			hit = new RaycastHit { collider = c, distance = tmin, point = origin + dir * tmin, normal = new Vector3(n[0], n[1], n[2]) };
			return true;
		}

		private static RaycastHit[] Cast(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask)
		{
			Vector3 dir = direction.normalized;
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Colliders(layerMask))
				if (Hit(c, origin, dir, radius, maxDistance, out RaycastHit hit))
					hits.Add(hit);
			return hits.OrderBy(x => x.distance).ToArray();
		}

		private static bool First(RaycastHit[] hits, out RaycastHit hitInfo)
		{
			hitInfo = hits.Length > 0 ? hits[0] : default;
			return hits.Length > 0;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return First(Cast(origin, direction, 0f, float.PositiveInfinity, DefaultRaycastLayers), out hitInfo);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return First(Cast(ray.origin, ray.direction, 0f, maxDistance, layerMask), out hitInfo);
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			return First(Cast(start, end - start, 0f, (end - start).magnitude, DefaultRaycastLayers), out hitInfo);
		}

		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
		{
			return Cast(ray.origin, ray.direction, 0f, maxDistance, DefaultRaycastLayers);
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{
			return Cast(origin, direction, 0f, maxDistance, layerMask);
		}

		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance)
		{
			return Cast(origin, direction, radius, maxDistance, DefaultRaycastLayers);
		}

		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask)
		{
			return Cast(origin, direction, radius, maxDistance, layerMask);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return OverlapSphere(position, radius, ~0);
		}

		// Colliders whose bounds come within radius of the position.
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return Colliders(layerMask).Where(c =>
			{
				Bounds b = c.bounds;
				Vector3 lo = b.min, hi = b.max;
				Vector3 p = new Vector3(Mathf.Clamp(position.x, lo.x, hi.x), Mathf.Clamp(position.y, lo.y, hi.y), Mathf.Clamp(position.z, lo.z, hi.z));
				return (p - position).sqrMagnitude <= radius * radius;
			}).ToArray();
		}
	}
}

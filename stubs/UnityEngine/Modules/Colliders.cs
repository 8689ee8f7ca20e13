// Stand-in for UnityEngine.Collider, BoxCollider, SphereCollider, MeshCollider, Collider2D, BoxCollider2D, Collision and ContactPoint (Unity engine): world bounds from the transform; no contacts are simulated.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		// A collider without its own shape (no mesh is loaded) is a unit cube scaled by its transform.
		public virtual Bounds bounds => Box(Vector3.zero, Vector3.one);

		// World axis-aligned box around a box of the given local centre and size.
		protected Bounds Box(Vector3 center, Vector3 size)
		{
			Vector3 e = Vector3.Scale(size * 0.5f, transform.LossyScale);
			Quaternion r = transform.rotation;
			Vector3 ax = r * new Vector3(e.x, 0f, 0f), ay = r * new Vector3(0f, e.y, 0f), az = r * new Vector3(0f, 0f, e.z);
			Vector3 ext = new Vector3(MathF.Abs(ax.x) + MathF.Abs(ay.x) + MathF.Abs(az.x), MathF.Abs(ax.y) + MathF.Abs(ay.y) + MathF.Abs(az.y),
				MathF.Abs(ax.z) + MathF.Abs(ay.z) + MathF.Abs(az.z));
			return new Bounds(transform.TransformPoint(center), ext * 2f);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		public override Bounds bounds => Box(center, size);
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;

		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.LossyScale;
				float r = radius * MathF.Max(MathF.Abs(s.x), MathF.Max(MathF.Abs(s.y), MathF.Abs(s.z)));
				return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r));
			}
		}
	}

	public class MeshCollider : Collider
	{
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public ContactPoint[] contacts { get; internal set; } = new ContactPoint[0];
	}
}

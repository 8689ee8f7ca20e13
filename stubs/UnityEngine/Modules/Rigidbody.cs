// Stand-in for UnityEngine.Rigidbody, Rigidbody2D and RigidbodyConstraints (Unity engine): forces, gravity and drag integrated each FixedUpdate; no collisions.
using System;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezePosition = 14,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64,
		FreezeRotation = 112,
		FreezeAll = 126
	}

	/// <summary>
	/// Rigidbody and Rigidbody2D derive from Behaviour in this stub; in Unity both are plain
	/// Components.
	/// </summary>
	public class Rigidbody : Behaviour
	{
		private Vector3 m_Force;

		public Vector3 velocity { get; set; }
		// Radians per second.
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public RigidbodyConstraints constraints { get; set; }

		public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);

		// Force and Acceleration act over the next step; Impulse and VelocityChange change the velocity now.
		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: m_Force += force / mass; break;
				case ForceMode.Acceleration: m_Force += force; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}

		private void FixedUpdate()
		{
			float dt = Time.fixedDeltaTime;
			// Gravity is fixed at -9.81 here; Unity reads Physics.gravity, which scripts can
			// change.
			Vector3 accel = m_Force + (useGravity ? new Vector3(0f, -9.81f, 0f) : Vector3.zero);
			m_Force = Vector3.zero;
			if (isKinematic)
				return;
			Vector3 v = (velocity + accel * dt) / (1f + drag * dt);
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
			velocity = v;
			transform.position += v * dt;
			Vector3 w = angularVelocity / (1f + angularDrag * dt);
			if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0f;
			if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0f;
			if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0f;
			angularVelocity = w;
			if (w.sqrMagnitude > 0f)
				transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * transform.rotation;
		}
	}

	public class Rigidbody2D : Behaviour
	{
		private Vector2 m_Force;

		public Vector2 velocity { get; set; }
		// Degrees per second.
		public float angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float gravityScale { get; set; } = 1f;

		// The force is given in the body's own axes.
		public void AddRelativeForce(Vector2 relativeForce, ForceMode2D mode)
		{
			Vector2 force = transform.rotation * (Vector3)relativeForce;
			if (mode == ForceMode2D.Force)
				m_Force += force / mass;
			else
				velocity += force / mass;
		}

		private void FixedUpdate()
		{
			float dt = Time.fixedDeltaTime;
			// Gravity is fixed at -9.81 before gravityScale; Unity uses Physics2D.gravity instead.
			velocity += (m_Force + new Vector2(0f, -9.81f) * gravityScale) * dt;
			m_Force = Vector2.zero;
			transform.position += (Vector3)(velocity * dt);
			transform.rotation = Quaternion.AngleAxis(angularVelocity * dt, Vector3.forward) * transform.rotation;
		}
	}
}

// Stand-in for the Unity engine's physics (UnityEngine): bodies fall under gravity and turn by their
// angular velocity; no collision is computed, the host delivers contacts (PlayerLoop.Contact).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float drag, angularDrag;
		bool resting;

		/// <summary>A force over one physics step, on a mass of 1; a force of zero adds nothing.</summary>
		public void AddForce(Vector3 force)
		{
			velocity += force * Time.fixedDeltaTime;
			resting = resting && force == Vector3.zero;
		}

		public void AddTorque(Vector3 torque)
		{
			angularVelocity += torque * Time.fixedDeltaTime;
			resting = resting && torque == Vector3.zero;
		}

		/// <summary>The host brought the body to rest: it stays there until a force is added.</summary>
		public void Sleep()
		{
			resting = true;
		}

		internal void Step(float dt)
		{
			if (resting)
			{
				return;
			}
			velocity += new Vector3(0f, -9.81f, 0f) * dt;
			transform.position += velocity * dt;
			transform.rotation = Quaternion.Euler(transform.eulerAngles + angularVelocity * (dt * 57.29578f));
		}
	}

	/// <summary>An axis-aligned box of the given size around its object, scaled with it.</summary>
	public class Collider : Component
	{
		public Vector3 size = Vector3.one;

		internal bool Overlaps(Vector3 center, Vector3 halfExtents)
		{
			Vector3 p = transform.position, s = transform.localScale;
			return System.Math.Abs(p.x - center.x) <= size.x * s.x / 2 + halfExtents.x
				&& System.Math.Abs(p.y - center.y) <= size.y * s.y / 2 + halfExtents.y
				&& System.Math.Abs(p.z - center.z) <= size.z * s.z / 2 + halfExtents.z;
		}
	}

	public class Collision
	{
		public Transform transform { get; }

		internal Collision(Transform other)
		{
			transform = other;
		}
	}

	/// <summary>Layers are not modelled: every collider is on the one layer that each mask takes in.</summary>
	public struct LayerMask
	{
	}

	public static class Physics
	{
		public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, LayerMask layerMask)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in PlayerLoop.FindAll<Collider>())
			{
				if (c.Overlaps(center, halfExtents))
				{
					found.Add(c);
				}
			}
			return found.ToArray();
		}
	}
}

// Stand-in for Unity's math and physics: rays against boxes, with no gravity (the host moves objects
// and reports their collisions).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Stub of Unity's math and physics in which every active scene object is a ray target,
	/// colliders or not, unlike Unity, where rays hit only colliders.
	/// </summary>
	public struct Vector3
	{
		public float x, y, z;

		public static readonly Vector3 zero = new Vector3(0, 0, 0), one = new Vector3(1, 1, 1);
		public static readonly Vector3 up = new Vector3(0, 1, 0), down = new Vector3(0, -1, 0);
		public static readonly Vector3 left = new Vector3(-1, 0, 0), right = new Vector3(1, 0, 0);

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float this[int index]
		{
			get { return index == 0 ? x : index == 1 ? y : z; }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString()
		{
			return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public static readonly Quaternion identity = new Quaternion();
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		/// <summary>
		/// Every active scene object is a box of its localScale around its position. A box that holds
		/// the ray's origin is skipped, as Unity skips the collider a ray starts in.
		/// </summary>
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (GameObject box in Engine.scene.Where(o => o.activeSelf))
			{
				float enter = 0, exit = maxDistance;
				bool inside = true;
				for (int i = 0; i < 3; i++)
				{
					float low = box.transform.position[i] - System.Math.Abs(box.transform.localScale[i]) / 2;
					float high = low + System.Math.Abs(box.transform.localScale[i]);
					float origin = ray.origin[i], direction = ray.direction[i];
					inside &= low < origin && origin < high;
					if (direction == 0)
					{
						exit = low <= origin && origin <= high ? exit : -1;
						continue;
					}
					float near = (low - origin) / direction, far = (high - origin) / direction;
					enter = System.Math.Max(enter, System.Math.Min(near, far));
					exit = System.Math.Min(exit, System.Math.Max(near, far));
				}
				if (!inside && enter <= exit)
				{
					hits.Add(new RaycastHit { transform = box.transform });
				}
			}
			return hits.ToArray();
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		/// <summary>
		/// Sleeps only at exactly zero velocity, unlike Unity, which sleeps below an energy
		/// threshold.
		/// </summary>
		public bool IsSleeping()
		{
			return velocity.Equals(Vector3.zero);
		}
	}

	public class Collision
	{
		public readonly GameObject gameObject;

		public Collision(GameObject other)
		{
			gameObject = other;
		}

		public Transform transform
		{
			get { return gameObject.transform; }
		}
	}
}

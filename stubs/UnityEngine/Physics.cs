// Stand-in for the Unity engine: box colliders and real ray tests against them.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		/// <summary>
		/// With no collider this stub throws, whereas Unity's RaycastHit.transform returns null.
		/// </summary>
		public Transform transform { get { return collider.transform; } }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public static class Physics
	{
		// The nearest enabled box of an active object on a layer in the mask; a box that holds the origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			Vector3 dir = direction.normalized;
			// Only box colliders are tested here; Unity's Raycast also hits sphere, capsule and
			// mesh colliders.
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
			{
				if (!box.enabled || (layerMask & 1 << box.gameObject.layer) == 0) continue;
				Quaternion inverse = Quaternion.Inverse(box.transform.rotation);
				Vector3 o = inverse * (origin - box.transform.position) - box.center, d = inverse * dir;
				float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, half = { box.size.x / 2, box.size.y / 2, box.size.z / 2 };
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int i = 0; i < 3; i++)
				{
					if (Math.Abs(ds[i]) < 1e-6f)
					{
						if (Math.Abs(os[i]) > half[i]) near = float.PositiveInfinity;
						continue;
					}
					float t1 = (-half[i] - os[i]) / ds[i], t2 = (half[i] - os[i]) / ds[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near >= 0 && near <= far && near <= maxDistance)
				{
					maxDistance = near;
					hitInfo = new RaycastHit { collider = box, point = origin + dir * near };
					found = true;
				}
			}
			return found;
		}
	}
}

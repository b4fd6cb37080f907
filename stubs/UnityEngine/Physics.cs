// Stand-in for the Unity engine: box colliders, raycasts and the overlap test behind OnCollisionEnter.
using System;
using N = System.Numerics;

namespace UnityEngine {

	public struct RaycastHit {
		public Vector3 point;
		public Vector3 normal;
		public Transform transform;
	}

	// host: a box in its object's local space, unit size by default.
	public class BoxCollider : Component {
		public Vector3 center;
		public Vector3 size = new Vector3 (1, 1, 1);

		// Where the ray enters the box; a ray that starts inside does not hit it.
		internal bool Hit (Ray ray, out float distance, out Vector3 normal) {
			N.Matrix4x4.Invert (transform.localToWorld, out N.Matrix4x4 inverse);
			float[] o = Parts (N.Vector3.Transform (ray.origin.n, inverse) - center.n);
			float[] d = Parts (N.Vector3.TransformNormal (ray.direction.n, inverse));
			float[] h = Parts (size.n / 2);
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = 0;
			distance = 0;
			normal = Vector3.zero;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs (d[i]) < 1e-9f) {
					if (Math.Abs (o[i]) > h[i]) {
						return false;
					}
					continue;
				}
				float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
				if (Math.Min (t1, t2) > near) {
					near = Math.Min (t1, t2);
					axis = i;
				}
				far = Math.Min (far, Math.Max (t1, t2));
			}
			if (near > far || near < 0) {
				return false;
			}
			float[] n = new float[3];
			n[axis] = -Math.Sign (d[axis]);
			distance = near;
			normal = transform.rotation * new Vector3 (n[0], n[1], n[2]);
			return true;
		}

		internal Vector3 Centre () {
			return Vector3.From (N.Vector3.Transform (center.n, transform.localToWorld));
		}

		// The box's half sides in world space.
		internal N.Vector3[] HalfAxes () {
			N.Matrix4x4 m = transform.localToWorld;
			return new N.Vector3[] {
				new N.Vector3 (m.M11, m.M12, m.M13) * size.x / 2,
				new N.Vector3 (m.M21, m.M22, m.M23) * size.y / 2,
				new N.Vector3 (m.M31, m.M32, m.M33) * size.z / 2
			};
		}

		static float[] Parts (N.Vector3 v) {
			return new float[] { v.X, v.Y, v.Z };
		}
	}

	public static class Physics {
		/// <summary>
		/// The default mask here, -1, includes every layer; Unity's default skips the Ignore
		/// Raycast layer.
		/// </summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = -1) {
			hitInfo = default (RaycastHit);
			bool found = false;
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider> ()) {
				if ((layerMask & (1 << box.gameObject.layer)) != 0 && box.Hit (ray, out float distance, out Vector3 normal) && distance <= maxDistance) {
					maxDistance = distance;
					hitInfo = new RaycastHit { point = ray.origin + ray.direction * distance, normal = normal, transform = box.transform };
					found = true;
				}
			}
			return found;
		}

		// Separating axis test of two boxes.
		internal static bool Overlap (BoxCollider a, BoxCollider b) {
			N.Vector3[] ha = a.HalfAxes (), hb = b.HalfAxes ();
			N.Vector3 between = (b.Centre () - a.Centre ()).n;
			N.Vector3[] axes = new N.Vector3[15];
			for (int i = 0; i < 3; i++) {
				axes[i] = ha[i];
				axes[i + 3] = hb[i];
				for (int j = 0; j < 3; j++) {
					axes[6 + 3 * i + j] = N.Vector3.Cross (ha[i], hb[j]);
				}
			}
			foreach (N.Vector3 axis in axes) {
				if (axis.LengthSquared () < 1e-12f) {
					continue;
				}
				float reach = 0;
				for (int i = 0; i < 3; i++) {
					reach += Math.Abs (N.Vector3.Dot (ha[i], axis)) + Math.Abs (N.Vector3.Dot (hb[i], axis));
				}
				if (Math.Abs (N.Vector3.Dot (between, axis)) > reach) {
					return false;
				}
			}
			return true;
		}
	}
}

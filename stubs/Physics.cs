// Stand-in for the Unity engine's physics queries and cameras: colliders are boxes, rays are cast
// against them, and a camera maps screen points with a 60 degree vertical field of view.
using System;

namespace UnityEngine {
	// A box centred on its transform and turned with it; the host sets its size.
	public class Collider : Component {
		public bool enabled = true;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public struct RaycastHit {
		public Transform transform;
		public Collider collider;
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct LayerMask {
		public int value;

		public static implicit operator int(LayerMask mask) {
			return mask.value;
		}

		public static implicit operator LayerMask(int value) {
			LayerMask mask = new LayerMask();
			mask.value = value;
			return mask;
		}
	}

	public static class Physics {
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) {
			RaycastHit hit;
			return Raycast(origin, direction, out hit, distance, layerMask);
		}

		public static bool Raycast(Ray ray, out RaycastHit hit) {
			return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity, -1);
		}

		// The nearest box within the distance, leaving out one that holds the origin.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask) {
			hit = new RaycastHit();
			foreach (GameObject g in GameObject.all) {
				Collider box = g.GetComponent<Collider>();
				if (!box || !box.enabled || !g.activeInHierarchy || (layerMask & 1 << g.layer) == 0) continue;
				Quaternion back = Quaternion.Inverse(g.transform.rotation);
				Vector3 o = back * (origin - g.transform.position), d = back * direction.normalized;
				float enter = 0, exit = distance;
				bool inside = true;
				for (int i = 0; i < 3; i++) {
					float half = box.size[i] / 2;
					inside &= Math.Abs(o[i]) <= half;
					if (Math.Abs(d[i]) < 1e-6f) {
						if (Math.Abs(o[i]) > half) exit = -1;
						continue;
					}
					float near = (-half - o[i]) / d[i], far = (half - o[i]) / d[i];
					enter = Math.Max(enter, Math.Min(near, far));
					exit = Math.Min(exit, Math.Max(near, far));
				}
				if (inside || enter > exit) continue;
				distance = enter;
				hit.transform = g.transform;
				hit.collider = box;
			}
			return hit.collider;
		}
	}

	public class Camera : Behaviour {
		const float halfHeight = 0.57735f; // tan 30 degrees

		public Color backgroundColor;
		public float farClipPlane, nearClipPlane;

		// The active camera tagged MainCamera.
		public static Camera main {
			get {
				GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
				return g ? g.GetComponent<Camera>() : null;
			}
		}

		static float aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position) {
			Vector3 view = new Vector3((position.x / Screen.width * 2 - 1) * halfHeight * aspect, (position.y / Screen.height * 2 - 1) * halfHeight, 1);
			return new Ray(transform.position, transform.rotation * view);
		}

		// For the host's clicks.
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 view = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((view.x / view.z / halfHeight / aspect + 1) / 2 * Screen.width, (view.y / view.z / halfHeight + 1) / 2 * Screen.height, view.z);
		}
	}

	public static class Screen {
		public static int width = 960, height = 640;
	}
}

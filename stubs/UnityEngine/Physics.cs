// Stand-in for the Unity engine's physics and cameras: box colliders hit by raycasts, a rigidbody
// that moves its object, trigger messages, and cameras that project by perspective.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Collider : Component {
		public bool isTrigger;
	}

	// A box of the given world size centred on its object; its rotation is not taken in.
	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
	}

	public class Rigidbody : Component {
		public void MovePosition (Vector3 position) { transform.position = position; }
	}

	public static class Physics {
		static HashSet<KeyValuePair<BoxCollider, BoxCollider>> touching = new HashSet<KeyValuePair<BoxCollider, BoxCollider>>();

		// A trigger box and another box that overlap now and did not in the last frame each get
		// OnTriggerEnter with the other collider.
		internal static void SendTriggers () {
			BoxCollider[] boxes = Host.Components().OfType<BoxCollider>().Where(b => b.gameObject.activeInHierarchy).ToArray();
			HashSet<KeyValuePair<BoxCollider, BoxCollider>> now = new HashSet<KeyValuePair<BoxCollider, BoxCollider>>();
			foreach (BoxCollider trigger in boxes.Where(b => b.isTrigger)) {
				foreach (BoxCollider other in boxes.Where(b => !b.isTrigger && Overlap(trigger, b))) {
					KeyValuePair<BoxCollider, BoxCollider> pair = new KeyValuePair<BoxCollider, BoxCollider>(trigger, other);
					now.Add(pair);
					if (!touching.Contains(pair)) {
						Enter(trigger, other);
						Enter(other, trigger);
					}
				}
			}
			touching = now;
		}

		static bool Overlap (BoxCollider a, BoxCollider b) {
			for (int i = 0; i < 3; i++) {
				if (System.Math.Abs(a.transform.position[i] - b.transform.position[i]) > (a.size[i] + b.size[i]) * 0.5f) {
					return false;
				}
			}
			return true;
		}

		static void Enter (Collider self, Collider other) {
			foreach (Component c in self.gameObject.components.ToArray()) {
				Host.Call(c, "OnTriggerEnter", other);
			}
		}

		// The nearest box that the ray enters in front of its origin; a ray from inside a box misses it.
		public static bool Raycast (Ray ray, out RaycastHit hit) {
			hit = new RaycastHit();
			foreach (BoxCollider box in Host.Components().OfType<BoxCollider>().Where(b => b.gameObject.activeInHierarchy)) {
				Vector3 from = ray.origin - box.transform.position;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				int axis = 0;
				for (int i = 0; i < 3; i++) {
					float half = box.size[i] * 0.5f, d = ray.direction[i];
					if (System.Math.Abs(d) < 1e-7f) {
						if (System.Math.Abs(from[i]) > half) {
							exit = -1f;
						}
						continue;
					}
					float near = System.Math.Min((-half - from[i]) / d, (half - from[i]) / d);
					exit = System.Math.Min(exit, System.Math.Max((-half - from[i]) / d, (half - from[i]) / d));
					if (near > enter) {
						enter = near;
						axis = i;
					}
				}
				if (enter >= 0f && enter <= exit && (hit.collider == null || enter < hit.distance)) {
					Vector3 normal = new Vector3(axis == 0 ? 1f : 0f, axis == 1 ? 1f : 0f, axis == 2 ? 1f : 0f);
					hit.point = ray.origin + ray.direction * enter;
					hit.normal = normal * -System.Math.Sign(ray.direction[axis]);
					hit.distance = enter;
					hit.collider = box;
				}
			}
			return hit.collider != null;
		}
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60f;
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main {
			get { return Host.Components().OfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera" && c.gameObject.activeInHierarchy); }
		}

		// x and y run from 0 to 1 across the view; z is the depth in front of the camera.
		public Vector3 WorldToViewportPoint (Vector3 position) {
			Vector3 p = transform.InverseTransformPoint(position);
			float halfHeight = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * p.z;
			return new Vector3(0.5f + p.x / (2f * halfHeight * aspect), 0.5f + p.y / (2f * halfHeight), p.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 position) {
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}
}

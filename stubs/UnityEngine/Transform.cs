// Stand-in for the Unity engine's Transform: a hierarchy of local poses, with world poses worked
// out from the parents (scale is kept per object and not passed down).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public enum Space { World, Self }

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		internal List<Transform> children = new List<Transform>();
		Quaternion mLocalRotation = Quaternion.identity;
		Transform mParent;

		public Quaternion localRotation {
			get { return mLocalRotation; }
			set { mLocalRotation = Quaternion.Normalize(value); }
		}

		// Setting the parent keeps the world pose.
		public Transform parent {
			get { return mParent; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (mParent != null) {
					mParent.children.Remove(this);
				}
				// No check keeps a transform from becoming its own ancestor, which Unity refuses
				// with an error.
				mParent = value;
				if (value != null) {
					value.children.Add(this);
				}
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get { return mParent == null ? localPosition : mParent.position + mParent.rotation * localPosition; }
			set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
			set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * Quaternion.Normalize(value); }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }

		// Finds a child by name, or a descendant by a path of names, whether active or not.
		public Transform Find (string path) {
			Transform t = this;
			foreach (string part in path.Split('/')) {
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null) {
					return null;
				}
			}
			return t;
		}
		public Transform FindChild (string name) { return Find(name); }

		public void Rotate (Vector3 eulers, Space relativeTo = Space.Self) { Turn(Quaternion.Euler(eulers), relativeTo); }
		public void Rotate (float x, float y, float z, Space relativeTo = Space.Self) { Rotate(new Vector3(x, y, z), relativeTo); }
		public void Rotate (Vector3 axis, float angle, Space relativeTo = Space.Self) { Turn(Quaternion.AngleAxis(angle, axis), relativeTo); }

		void Turn (Quaternion q, Space relativeTo) {
			if (relativeTo == Space.Self) {
				localRotation = mLocalRotation * q;
			} else {
				rotation = q * rotation;
			}
		}

		public void Translate (Vector3 translation, Space relativeTo = Space.Self) {
			position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
		}

		public Vector3 TransformDirection (Vector3 direction) { return rotation * direction; }
		public Vector3 TransformDirection (float x, float y, float z) { return TransformDirection(new Vector3(x, y, z)); }
		/// <summary>
		/// Scale is ignored here, while Unity's InverseTransformPoint also takes the transform's
		/// scale into account.
		/// </summary>
		public Vector3 InverseTransformPoint (Vector3 point) { return Quaternion.Inverse(rotation) * (point - position); }
	}
}

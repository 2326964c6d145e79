// Stand-in for the Unity engine's Transform: a pose that follows its parent (scale is not applied).
using System.Collections.Generic;

namespace UnityEngine {
	public enum Space { World, Self }

	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		internal Quaternion localRotation = Quaternion.identity;

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		// Keeps the world pose.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				if (parentTransform) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value) value.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 position {
			get { return parent ? parent.position + parent.rotation * localPosition : localPosition; }
			set { localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value; }
		}

		public Quaternion rotation {
			get { return parent ? parent.rotation * localRotation : localRotation; }
			set { localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		/// <summary>
		/// Read-only in this stub; Unity also lets it be set.
		/// </summary>
		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * -Vector3.left; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		/// <summary>
		/// Only direct children are compared by name here, so a path such as "Body/Mesh" finds
		/// nothing in this stub, while Unity's Find follows slash-separated paths.
		/// </summary>
		public Transform Find(string name) {
			return children.Find(child => child.gameObject.name == name);
		}

		public void Translate(Vector3 translation) {
			Translate(translation, Space.Self);
		}

		public void Translate(Vector3 translation, Space relativeTo) {
			position += relativeTo == Space.World ? translation : rotation * translation;
		}

		public void Rotate(Vector3 eulerAngles) {
			Rotate(eulerAngles, Space.Self);
		}

		public void Rotate(Vector3 eulerAngles, Space relativeTo) {
			if (relativeTo == Space.World)
				rotation = Quaternion.Euler(eulerAngles) * rotation;
			else
				localRotation = localRotation * Quaternion.Euler(eulerAngles);
		}

		public void LookAt(Vector3 worldPosition) {
			rotation = Quaternion.LookRotation(worldPosition - position);
		}
	}
}

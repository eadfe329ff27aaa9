// Stand-in for Unity's Transform: a tree of local positions and scales; rotation is kept as a z angle only.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		internal float angle;

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentTransform; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) {
			return children [index];
		}

		public Transform Find (string path) {
			Transform found = this;
			foreach (string part in path.Split ('/')) {
				found = found.children.Find (t => t.name == part);
				if (found == null) {
					return null;
				}
			}
			return found;
		}

		public void SetParent (Transform newParent, bool worldPositionStays) {
			Vector3 world = position;
			if (parentTransform != null) {
				parentTransform.children.Remove (this);
			}
			parentTransform = newParent;
			if (newParent != null) {
				newParent.children.Add (this);
			}
			if (worldPositionStays) {
				position = world;
			}
		}

		public void SetSiblingIndex (int index) {
			if (parentTransform != null) {
				parentTransform.children.Remove (this);
				parentTransform.children.Insert (Mathf.Min (index, parentTransform.children.Count), this);
			}
		}

		internal Vector3 lossyScale {
			get {
				Vector3 scale = localScale;
				for (Transform t = parentTransform; t != null; t = t.parentTransform) {
					scale = Vector3.Scale (scale, t.localScale);
				}
				return scale;
			}
		}

		float worldAngle { get { return angle + (parentTransform != null ? parentTransform.worldAngle : 0f); } }

		public Vector3 position {
			get {
				// World position ignores parent rotation here, unlike Unity; it only adds each
				// parent's scaled offset.
				return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale (parentTransform.lossyScale, localPosition);
			}
			set {
				if (parentTransform == null) {
					localPosition = value;
					return;
				}
				Vector3 offset = value - parentTransform.position;
				Vector3 scale = parentTransform.lossyScale;
				localPosition = new Vector3 (scale.x != 0f ? offset.x / scale.x : localPosition.x,
					scale.y != 0f ? offset.y / scale.y : localPosition.y,
					scale.z != 0f ? offset.z / scale.z : localPosition.z);
			}
		}

		public Vector3 right {
			get {
				float radians = worldAngle * Mathf.Deg2Rad;
				return new Vector3 (Mathf.Cos (radians), Mathf.Sin (radians), 0f);
			}
			set {
				angle += Mathf.Atan2 (value.y, value.x) * Mathf.Rad2Deg - worldAngle;
			}
		}

		/// <summary>
		/// Only the z angle is applied; Unity rotates about x and y too.
		/// </summary>
		public void Rotate (float xAngle, float yAngle, float zAngle) {
			angle += zAngle;
		}
	}
}

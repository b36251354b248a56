// Stand-in for the engine's Transform: a local position, rotation and scale under an optional parent.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parent_transform;
		internal List<Transform> children = new List<Transform>();

		/// <summary>
		/// Setting the parent keeps the object where it stands in the world, as the engine does.
		/// </summary>
		public Transform parent
		{
			get { return parent_transform; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				SetLocal(value, p, r, s);
				position = p;
				rotation = r;
				if (value != null) s = Vector3.Scale(s, Inverse(value.lossyScale));
				localScale = s;
			}
		}

		internal void SetLocal(Transform new_parent, Vector3 p, Quaternion r, Vector3 s)
		{
			if (parent_transform != null) parent_transform.children.Remove(this);
			parent_transform = new_parent;
			if (new_parent != null) new_parent.children.Add(this);
			localPosition = p;
			localRotation = r;
			localScale = s;
		}

		public Transform root { get { return parent_transform == null ? this : parent_transform.root; } }

		public Vector3 position
		{
			get { return parent_transform == null ? localPosition : parent_transform.TransformPoint(localPosition); }
			set { localPosition = parent_transform == null ? value : parent_transform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parent_transform == null ? localRotation : parent_transform.rotation * localRotation; }
			set { localRotation = parent_transform == null ? value : Quaternion.Inverse(parent_transform.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return parent_transform == null ? localScale : Vector3.Scale(parent_transform.lossyScale, localScale); }
		}

		/// <summary>
		/// Setting a zero vector leaves the rotation as it is.
		/// </summary>
		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { if (value != Vector3.zero) rotation = Quaternion.LookRotation(value); }
		}

		/// <summary>
		/// Scaling by lossyScale per axis matches Unity's matrix only when no ancestor combines
		/// rotation with non-uniform scale.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p) { return Vector3.Scale(Inverse(lossyScale), Quaternion.Inverse(rotation) * (p - position)); }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		static Vector3 Inverse(Vector3 s)
		{
			return new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z);
		}
	}
}

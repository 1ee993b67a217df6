// Stand-in for the Unity engine: Transform (hierarchy and position/rotation/scale as local TRS).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space
	{
		World,
		Self
	}

	public class Transform : Component, IEnumerable
	{
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal Transform()
		{
		}

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if ((object)p == (object)parentTransform)
			{
				return;
			}
			for (Transform t = p; t != null; t = t.parentTransform)
			{
				if ((object)t == (object)this)
				{
					return;
				}
			}
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			if (parentTransform != null)
			{
				parentTransform.children.Remove(this);
			}
			parentTransform = p;
			if (p != null)
			{
				p.children.Add(this);
				gameObject.SetScene(p.gameObject.IsInScene);
			}
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			if (gameObject.activeInHierarchy)
			{
				gameObject.ActivateIfNeeded();
			}
			else
			{
				gameObject.DeactivateIfNeeded();
			}
		}

		static float Div(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.parentTransform != null)
				{
					t = t.parentTransform;
				}
				return t;
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public int GetChildCount()
		{
			return children.Count;
		}

		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException, where Unity throws
		/// its own UnityException for a child out of bounds.
		/// </summary>
		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>
		/// Walks a copy of the children, so reparenting them inside a foreach still visits each
		/// one; Unity's enumerator reads the live children by index and can skip some.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return ChildList().GetEnumerator();
		}

		/// <summary>Finds a child by name, or a descendant by a path of names joined by '/'.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
				{
					if (c.name == part)
					{
						next = c;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public void DetachChildren()
		{
			foreach (Transform c in ChildList())
			{
				c.SetParent(null, true);
			}
		}

		public Vector3 position
		{
			get { return parentTransform != null ? parentTransform.TransformPoint(localPosition) : localPosition; }
			set { localPosition = parentTransform != null ? parentTransform.InverseTransformPoint(value) : value; }
		}

		public Quaternion rotation
		{
			get { return parentTransform != null ? parentTransform.rotation * localRotation : localRotation; }
			set { localRotation = parentTransform != null ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			get { return parentTransform != null ? Vector3.Scale(parentTransform.lossyScale, localScale) : localScale; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		/// <summary>
		/// Private here, while Unity's is public; it scales by the componentwise lossyScale, so a
		/// rotated child of a non-uniformly scaled parent gets none of the skew Unity's matrices
		/// give.
		/// </summary>
		Vector3 TransformPoint(Vector3 p)
		{
			return position + rotation * Vector3.Scale(lossyScale, p);
		}

		Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
		}

		public void Translate(Vector3 translation)
		{
			position += rotation * translation;
		}

		public void Translate(float x, float y, float z)
		{
			Translate(new Vector3(x, y, z));
		}

		public void Rotate(Vector3 eulerAngles)
		{
			Rotate(eulerAngles, Space.Self);
		}

		void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self)
			{
				localRotation = localRotation * q;
			}
			else
			{
				rotation = q * rotation;
			}
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo);
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir != Vector3.zero)
			{
				rotation = Quaternion.LookRotation(dir, Vector3.up);
			}
		}

		internal List<Transform> ChildList()
		{
			return new List<Transform>(children);
		}

		internal void RemoveChild(Transform child)
		{
			children.Remove(child);
		}
	}
}

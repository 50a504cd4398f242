// Stand-in for the Unity engine's Transform: the object hierarchy and its positions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				SetParentKeepLocal(value);
				position = p;
				rotation = r;
			}
		}

		internal void SetParentKeepLocal(Transform value)
		{
			if (!ReferenceEquals(parentTransform, null)) parentTransform.children.Remove(this);
			parentTransform = value;
			if (!ReferenceEquals(value, null))
			{
				value.children.Add(this);
				if (value.gameObject.activeInHierarchy && gameObject.activeInHierarchy) Messages.AwakeTree(gameObject);
			}
		}

		public Vector3 lossyScale
		{
			get
			{
				Vector3 s = localScale;
				if (ReferenceEquals(parentTransform, null)) return s;
				Vector3 ps = parentTransform.lossyScale;
				return new Vector3(s.x * ps.x, s.y * ps.y, s.z * ps.z);
			}
		}

		public Vector3 position
		{
			get { return ReferenceEquals(parentTransform, null) ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = ReferenceEquals(parentTransform, null) ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return ReferenceEquals(parentTransform, null) ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = ReferenceEquals(parentTransform, null) ? value : parentTransform.rotation.inverse * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			// Scale is applied per axis before the whole rotation; under a rotated parent with
			// uneven scale, Unity's matrices give a skewed result that this does not.
			Vector3 s = lossyScale;
			return rotation * new Vector3(p.x * s.x, p.y * s.y, p.z * s.z) + position;
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 l = rotation.inverse * (p - position);
			return new Vector3(s.x != 0 ? l.x / s.x : 0, s.y != 0 ? l.y / s.y : 0, s.z != 0 ? l.z / s.z : 0);
		}

		public void LookAt(Vector3 target)
		{
			Vector3 d = target - position;
			if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d);
		}

		public void LookAt(Transform target) { LookAt(target.position); }

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.gameObject.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

		// This transform and every transform below it, depth first.
		internal IEnumerable<Transform> AllChildren(bool self = false)
		{
			if (self) yield return this;
			foreach (Transform c in children.ToArray())
				foreach (Transform t in c.AllChildren(true)) yield return t;
		}
	}
}

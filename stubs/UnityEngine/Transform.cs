// Engine stand-in for Unity's Transform: parent/children, local and world position, rotation, scale,
// Find by relative path (missing objects are made, as the absent scene would hold them).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();
		internal Vector3 _lp;
		internal Quaternion _lr = Quaternion.identity;
		internal Vector3 _ls = Vector3.one;

		public Vector3 localPosition { get { return _lp; } set { _lp = value; } }
		public Quaternion localRotation { get { return _lr; } set { _lr = value; } }
		public Vector3 localScale { get { return _ls; } set { _ls = value; } }
		public Vector3 localEulerAngles { get { return _lr.eulerAngles; } set { _lr = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return _parent == null ? _lp : _parent.TransformPoint(_lp); }
			set { _lp = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? _lr : _parent.rotation * _lr; }
			set { _lr = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale
		{
			get { return _parent == null ? _ls : Vector3.Scale(_parent.lossyScale, _ls); }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p) { return DivScale(Quaternion.Inverse(rotation) * (p - position), lossyScale); }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		static Vector3 DivScale(Vector3 v, Vector3 s)
		{
			return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}

		public void Translate(Vector3 d) { position = position + rotation * d; }

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == this || ReferenceEquals(p, _parent)) return;
			Vector3 wp = position;
			Quaternion wr = rotation;
			Vector3 ws = lossyScale;
			if (_parent != null) _parent._children.Remove(this);
			_parent = p;
			if (p != null) p._children.Add(this);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				_ls = _parent == null ? ws : DivScale(ws, _parent.lossyScale);
			}
			Engine.RefreshTree(this);
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t._parent != null) t = t._parent;
				return t;
			}
		}
		public int childCount { get { return _children.Count; } }
		public Transform GetChild(int index) { return _children[index]; }
		/// <summary>
		/// A root always gives 0 in this stub. Unity gives the root's place among the scene's root
		/// objects, and SetAsLastSibling below also does nothing for a root here.
		/// </summary>
		public int GetSiblingIndex() { return _parent == null ? 0 : _parent._children.IndexOf(this); }
		public void SetAsLastSibling()
		{
			if (_parent == null) return;
			_parent._children.Remove(this);
			_parent._children.Add(this);
		}
		public bool IsChildOf(Transform p)
		{
			for (Transform t = this; t != null; t = t._parent) if (t == p) return true;
			return false;
		}

		// Finds the descendant at a relative path; makes the missing steps (active, at local origin).
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string seg in path.Split('/'))
			{
				if (seg.Length == 0) continue;
				Transform next = t.Child(seg);
				// This stub makes the missing child. Unity's Find returns null when no child has
				// that path.
				if (next == null) next = Engine.MakeChild(t, seg).transform;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }

		internal Transform Child(string name)
		{
			foreach (Transform c in _children) if (!c.destroyed && c._go._name == name) return c;
			return null;
		}

		public IEnumerator GetEnumerator() { return _children.ToArray().GetEnumerator(); }
	}
}

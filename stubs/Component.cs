// Plain stand-in for the Unity engine API used by src/: Component, Behaviour, Transform and RectTransform.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;
		internal bool live; // has had its activation since it last left the active hierarchy

		public GameObject gameObject => m_GameObject;

		public Transform transform => m_GameObject.transform;

		public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }

		public T GetComponent<T>() => m_GameObject.GetComponent<T>();

		public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();

		public bool CompareTag(string tag) => m_GameObject.tag == tag;

		// Called when the object enters the active hierarchy.
		internal virtual void OnLive() { }

		// Called on a fresh clone after its fields were copied from source.
		internal virtual void Cloned(Component source) { }
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;

		public bool enabled
		{
			get => m_Enabled;
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				Engine.EnabledChanged(this);
			}
		}

		// Once a frame while active and enabled: animations and sound.
		internal virtual void Advance() { }
	}

	// Every GameObject gets a RectTransform (so TextMeshPro's rectTransform is its transform).
	// World pose = parent pose applied to the local one (translation, rotation, scale).
	public class Transform : Component
	{
		internal Transform m_Parent;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 m_Pos, m_Scale = Vector3.one;
		Quaternion m_Rot = Quaternion.identity;

		public Vector3 localPosition { get => m_Pos; set => m_Pos = value; }
		public Quaternion localRotation { get => m_Rot; set => m_Rot = value; }
		public Vector3 localScale { get => m_Scale; set => m_Scale = value; }

		public Vector3 position
		{
			get => m_Parent == null ? m_Pos : m_Parent.TransformPoint(m_Pos);
			set => m_Pos = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => m_Parent == null ? m_Rot : Quaternion.Mul(m_Parent.rotation, m_Rot);
			set => m_Rot = m_Parent == null ? value : Quaternion.Mul(Quaternion.Inverse(m_Parent.rotation), value);
		}

		internal Vector3 lossyScale => m_Parent == null ? m_Scale : Vector3.Scale(m_Parent.lossyScale, m_Scale);

		internal Vector3 TransformPoint(Vector3 p) => position + Quaternion.Rotate(rotation, Vector3.Scale(lossyScale, p));

		internal Vector3 InverseTransformPoint(Vector3 p) =>
			Vector3.Unscale(Quaternion.Rotate(Quaternion.Inverse(rotation), p - position), lossyScale);

		// Assigning keeps the world pose.
		public Transform parent
		{
			get => m_Parent;
			set
			{
				if (value == m_Parent) return;
				bool was = gameObject.activeInHierarchy;
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				SetParentRaw(value);
				position = p;
				rotation = r;
				m_Scale = Vector3.Unscale(s, value == null ? Vector3.one : value.lossyScale);
				bool now = gameObject.activeInHierarchy;
				if (!was && now) Engine.Activate(gameObject);
				else if (was && !now) Engine.Deactivate(gameObject);
			}
		}

		internal void SetParentRaw(Transform p)
		{
			m_Parent?.children.Remove(this);
			m_Parent = p;
			p?.children.Add(this);
		}

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		// Direct children only, inactive ones too.
		public Transform Find(string n)
		{
			foreach (var c in children)
				if (c.name == n) return c;
			return null;
		}

		public void Rotate(Vector3 eulers) => m_Rot = Quaternion.Mul(m_Rot, Quaternion.Euler(eulers));

		internal virtual void CopyLocal(Transform src)
		{
			m_Pos = src.m_Pos;
			m_Rot = src.m_Rot;
			m_Scale = src.m_Scale;
		}
	}

	public class RectTransform : Transform
	{
		public enum Axis { Horizontal, Vertical }

		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

		public void SetSizeWithCurrentAnchors(Axis axis, float size) =>
			sizeDelta = axis == Axis.Horizontal ? new Vector2(size, sizeDelta.y) : new Vector2(sizeDelta.x, size);

		internal override void CopyLocal(Transform src)
		{
			base.CopyLocal(src);
			if (src is RectTransform r) sizeDelta = r.sizeDelta;
		}
	}
}

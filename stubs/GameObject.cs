// Plain stand-in for the Unity engine API used by src/: GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		bool m_Active = true;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new RectTransform();
			Engine.Attach(transform, this);
			Engine.objects.Add(this);
		}

		public Transform transform { get; }

		public string tag { get; set; } = "Untagged";

		public bool activeSelf => m_Active;

		public bool activeInHierarchy => m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			bool was = activeInHierarchy;
			m_Active = value;
			if (!was && activeInHierarchy) Engine.Activate(this);
			else if (was && !value) Engine.Deactivate(this);
		}

		// Serializable fields left null are filled as Unity's serializer does; Awake/OnEnable follow
		// at once if the object is active (not while a scene is being built).
		public T AddComponent<T>() where T : Component
		{
			var c = (T)Activator.CreateInstance(typeof(T), true);
			Engine.Attach(c, this);
			Engine.FillSerialized(c, 0);
			if (activeInHierarchy) Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (var c in components)
				if (c is T t) return t;
			return default;
		}

		// Self first, then children depth-first; inactive objects are left out.
		public T[] GetComponentsInChildren<T>()
		{
			var list = new List<T>();
			Collect(list);
			return list.ToArray();
		}

		void Collect<T>(List<T> list)
		{
			if (!activeInHierarchy) return;
			foreach (var c in components)
				if (c is T t) list.Add(t);
			foreach (var child in transform.children)
				child.gameObject.Collect(list);
		}

		// Active objects only.
		public static GameObject Find(string name)
		{
			foreach (var go in Engine.objects)
				if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public bool CompareTag(string tag) => this.tag == tag;

		internal void SetActiveRaw(bool value) => m_Active = value;
	}
}

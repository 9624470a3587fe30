// Plain stand-in for the Unity engine API used by src/: UnityEvent, UIBehaviour, Graphic and the legacy InputField.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	// The inspector's listeners are added by the host with AddListener.
	[Serializable]
	public class UnityEvent
	{
		readonly List<Action> calls = new List<Action>();

		public void AddListener(Action call) => calls.Add(call);

		public void Invoke()
		{
			foreach (var c in calls.ToArray()) c();
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
		public bool IsActive() => gameObject.activeInHierarchy && enabled;
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	public class Graphic : UIBehaviour
	{
		public Color color { get; set; } = Color.white;

		public RectTransform rectTransform => (RectTransform)transform;
	}

	public class Selectable : UIBehaviour
	{
		public void Select() { }
	}

	// While focused, the characters the host types (EngineHost.Type) go through onValidateInput
	// (char 0 = rejected) and are appended; '\b' deletes the last one.
	public class InputField : Selectable
	{
		public delegate char OnValidateInput(string text, int charIndex, char addedChar);

		public enum ContentType { Standard }

		string m_Text = "";
		[NonSerialized] bool focused;

		public OnValidateInput onValidateInput { get; set; }

		public ContentType contentType { get; set; }

		// Invoked when the text changes (the inspector's On Value Changed; the host adds the listener).
		public UnityEvent onValueChanged { get; set; } = new UnityEvent();

		public string text
		{
			get => m_Text;
			set
			{
				value ??= "";
				if (value == m_Text) return;
				m_Text = value;
				onValueChanged.Invoke();
			}
		}

		public bool isFocused => focused;

		public void ActivateInputField() => focused = true;

		public void MoveTextEnd(bool shift) { }

		void Update()
		{
			if (!focused) return;
			foreach (char ch in Input.typed)
			{
				if (ch == '\b')
				{
					if (m_Text.Length > 0) text = m_Text.Substring(0, m_Text.Length - 1);
					continue;
				}
				if (char.IsControl(ch)) continue;
				char c = onValidateInput != null ? onValidateInput(m_Text, m_Text.Length, ch) : ch;
				if (c != '\0') text = m_Text + c;
			}
		}

		void OnDisable() => focused = false;
	}
}

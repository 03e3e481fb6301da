// Stand-in for the Unity engine (see Objects.cs). This file: the UI controls; the current
// selection is the host's, as the engine's event system keeps it.
using System.Collections.Generic;

namespace UnityEngine.Events {

	public delegate void UnityAction();

	public class UnityEvent {
		List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) {
			listeners.Add(call);
		}

		public void Invoke() {
			foreach (UnityAction call in listeners.ToArray()) {
				call();
			}
		}
	}
}

namespace UnityEngine.UI {
	using UnityEngine.Events;

	/// <summary>
	/// selectOnUp and selectOnDown are the explicit navigation that the event system follows
	/// when player 1's stick is pushed up or down.
	/// </summary>
	public class Selectable : Behaviour {
		public Selectable selectOnUp;
		public Selectable selectOnDown;

		public void Select() {
			Host.selected = this;
		}
	}

	public class Button : Selectable {
		public UnityEvent onClick = new UnityEvent();
	}

	public class Slider : Selectable {
		public float value;
	}

	public class Scrollbar : Selectable {
		public float value;
		public int numberOfSteps;
	}

	public class Toggle : Selectable {
		public bool isOn;
	}

	public class Graphic : Behaviour {
		public Color color = Color.white;
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class Image : Graphic {
		public Sprite sprite;
	}
}

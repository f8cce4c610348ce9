// Stand-in for Unity's UI and events: Canvas, CanvasGroup, Button, Slider, Text, Image, Toggle,
// UnityEvent and UnityAction. Nothing is drawn; the host clicks and reads them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Canvas : Behaviour { }

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
		public bool interactable = true;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		// listeners set in the scene (the inspector); RemoveAllListeners leaves them, as in Unity
		internal readonly List<Action> persistent = new List<Action>();
	}

	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void RemoveAllListeners() => calls.Clear();
		public void Invoke()
		{
			foreach (var p in persistent.ToList()) p();
			foreach (var c in calls.ToList()) c();
		}
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) => calls.Add(call);
		public void RemoveAllListeners() => calls.Clear();
		public void Invoke(T0 arg)
		{
			foreach (var p in persistent.ToList()) p();
			foreach (var c in calls.ToList()) c(arg);
		}
	}
}

namespace UnityEngine.UI
{
	public class Selectable : Behaviour { public bool interactable = true; }

	public class Button : Selectable
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : Events.UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		bool on;
		public bool isOn
		{
			get => on;
			set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
		}
	}

	public class Slider : Selectable
	{
		public float minValue = 0f, maxValue = 1f;
		float current;
		/// <summary>
		/// Setting value only clamps it. There is no onValueChanged event, unlike Unity's Slider,
		/// which raises one when the value changes.
		/// </summary>
		public float value { get => current; set => current = Mathf.Clamp(value, minValue, maxValue); }
	}

	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}
}

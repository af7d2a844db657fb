// Stands in for Unity's UI and event types (UnityEngine.UI, UnityEngine.Events): the widgets keep
// the state that the game's scripts set, and the events call the listeners that a scene wires.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1;
		public Color color = new Color(1, 1, 1);
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		readonly List<Action> listeners = new List<Action>();
		public void AddListener(Action call) => listeners.Add(call);
		public void Invoke() => listeners.ToList().ForEach(call => call());
	}

	public class UnityEvent<T0>
	{
		readonly List<Action<T0>> listeners = new List<Action<T0>>();
		public void AddListener(Action<T0> call) => listeners.Add(call);
		public void Invoke(T0 arg0) => listeners.ToList().ForEach(call => call(arg0));
	}
}

// Stand-in for the NGUI UI plug-in: only the members that CarNitro and Notify call. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();
	public Callback callback;
	public static void Add(List<EventDelegate> list, Callback callback) { list.Add(new EventDelegate { callback = callback }); }
}

public class UISlider : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float current;

	// Setting a new value runs the onChange callbacks.
	public float value
	{
		get { return current; }
		set
		{
			if (current == value) return;
			current = value;
			foreach (EventDelegate d in onChange) d.callback();
		}
	}
}

public class UILabel : MonoBehaviour { public string text; }

// Stand-in for NGUI's EventDelegate: a handler in a tween's onFinished list.
using System.Collections.Generic;

public class EventDelegate {
	public delegate void Callback();

	private readonly Callback _callback;

	public EventDelegate(Callback callback) {
		_callback = callback;
	}

	/// <summary>
	/// Adds the handler unless the list holds it already.
	/// </summary>
	public static void Add(List<EventDelegate> list, Callback callback) {
		if (!list.Exists(eventDelegate => eventDelegate._callback == callback)) {
			list.Add(new EventDelegate(callback));
		}
	}

	/// <summary>
	/// Replaces the list's handlers with this one.
	/// </summary>
	public static void Set(List<EventDelegate> list, Callback callback) {
		list.Clear();
		list.Add(new EventDelegate(callback));
	}

	public static void Remove(List<EventDelegate> list, Callback callback) {
		list.RemoveAll(eventDelegate => eventDelegate._callback == callback);
	}

	/// <summary>
	/// Runs the handlers that were in the list when it was called.
	/// </summary>
	public static void Execute(List<EventDelegate> list) {
		foreach (EventDelegate eventDelegate in list.ToArray()) {
			eventDelegate._callback();
		}
	}
}

// Stand-in for NGUI's tweens: each moves its value (local position, alpha, local rotation) from
// where it starts to its target over its duration, frame by frame, then runs its onFinished
// handlers. The handlers stay on the tween across plays.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	private float _factor;

	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	#region MonoBehaviour lifecycle functions

	private void Update() {
		_factor = duration > 0f ? System.Math.Min(1f, _factor + Time.deltaTime / duration) : 1f;
		OnUpdate(_factor);
		if (_factor >= 1f) {
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	#endregion

	#region Playing

	public void ResetToBeginning() {
		_factor = 0f;
		OnUpdate(0f);
	}

	public void PlayForward() {
		enabled = true;
	}

	/// <summary>
	/// The object's tween of that type, added if it has none, ready to play for that long.
	/// </summary>
	protected static T Prepare<T>(GameObject gameObject, float duration) where T : UITweener {
		T tween = gameObject.GetComponent<T>() ?? gameObject.AddComponent<T>();
		tween.duration = duration;
		return tween;
	}

	/// <summary>
	/// Plays from the start; a tween of no duration jumps to its target at once, without running
	/// its handlers.
	/// </summary>
	protected void Play() {
		_factor = 0f;
		if (duration <= 0f) {
			OnUpdate(1f);
			enabled = false;
		} else {
			enabled = true;
		}
	}

	protected abstract void OnUpdate(float factor);

	#endregion
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor) {
		transform.localPosition = new Vector3(from.x + (to.x - from.x) * factor, from.y + (to.y - from.y) * factor, from.z + (to.z - from.z) * factor);
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) {
		TweenPosition tween = Prepare<TweenPosition>(go, duration);
		tween.from = go.transform.localPosition;
		tween.to = pos;
		tween.Play();
		return tween;
	}
}

/// <summary>
/// The alpha is kept on the tween, as there are no widgets to draw.
/// </summary>
public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 1f;
	public float value = 1f;

	protected override void OnUpdate(float factor) {
		value = from + (to - from) * factor;
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha) {
		TweenAlpha tween = Prepare<TweenAlpha>(go, duration);
		tween.from = tween.value;
		tween.to = alpha;
		tween.Play();
		return tween;
	}
}

public class TweenRotation : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor) {
		transform.localRotation = Quaternion.Euler(from.x + (to.x - from.x) * factor, from.y + (to.y - from.y) * factor, from.z + (to.z - from.z) * factor);
	}
}

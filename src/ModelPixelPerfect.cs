/*
 * Scales the object uniformly at start by screen width divided by 1536 when wider than 1500
 * pixels, or by 768 otherwise. For example, 1080 wide gives 1080 / 768 = 1.40625.
 */
using UnityEngine;

public class ModelPixelPerfect : MonoBehaviour {
	public PixelPerfectMode Mode;
	public PixelPerfectState State = PixelPerfectState.Nothing;
	public float floatable = 100.0f;
	
	private void Start() {
		if (Screen.width > 1500) {
			float scaleFactor = (float)Screen.width / 1536;
			transform.localScale = new Vector3(scaleFactor, scaleFactor, 1);
		} else if (Screen.width <= 1500) {
			float scaleFactor = (float)Screen.width / 768;
			transform.localScale = new Vector3(scaleFactor, scaleFactor, 1);
		}
	}
}

using UnityEngine;
using System;

/// <summary>
/// Signals a pass each time an obstacle-tagged collider enters its trigger.
/// </summary>
public class WayPointController : MonoBehaviour {

	public event System.EventHandler<EventArgs> WayPointPassed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.tag == "Obstacle") {
			OnWayPointPassed(System.EventArgs.Empty);
		}
	}
	
	protected void OnWayPointPassed(System.EventArgs args) {
		if (WayPointPassed != null) {
			WayPointPassed(this, args);
		}
	}
}

/*
 * Moves one pillar leftward along local x at Speed units per second, starting at StartPosition and
 * height OffsetFromScreenCenter. Once x reaches EndPosition it stops and raises
 * ObstacleMovedOffScreen once, which lets a pool reclaim it.
 */
using System;
using UnityEngine;

public class Obstacle : MonoBehaviour {
	private bool _isRunning;
	
	public GameObject PillarGameObject;
	public int Direction;
	public float StartPosition = 5.0f;
	public float EndPosition = -5.0f;
	public float Speed = 1.0f;
	public float OffsetFromScreenCenter = 1.0f;

	#region Event Notifiers

	public event EventHandler<EventArgs> ObstacleMovedOffScreen;

	#endregion

	#region MonoBehaviour lifecycle functions
	
	private void Start() {
	}
	
	private void Update() {
		if (_isRunning) {
			// The check runs before moving, so the event fires on the frame after x passes
			// EndPosition. With Speed 3 and a 0.02 s frame, x steps 0.06 per frame.
			if (transform.localPosition.x <= EndPosition) {
				_isRunning = false;
				OnObstacleMovedOffScreen(EventArgs.Empty);
			} else {
				Vector3 currentPosition = transform.localPosition;
				currentPosition.x -= Speed * Time.deltaTime;
				transform.localPosition = currentPosition;
			}
		}
	}

	#endregion
	
	#region Event Notifier
	
	protected void OnObstacleMovedOffScreen(EventArgs args) {
		if (ObstacleMovedOffScreen != null) {
			ObstacleMovedOffScreen(this, args);
		}
	}
	
	#endregion
	
	public void StartMoving() {
		transform.localPosition = new Vector3(StartPosition, OffsetFromScreenCenter, 0);
		_isRunning = true;
	}
	
	public void StopMoving() {
		_isRunning = false;
	}
}

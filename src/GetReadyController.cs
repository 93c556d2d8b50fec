/*
 * Shows the get-ready overlay and waits for a press of the primary mouse button, then raises
 * PlayerReady once. Show arms input and HandleInput disarms it before raising the event, so
 * further presses are ignored until Show is called again.
 */
using System;
using UnityEngine;

public class GetReadyController : MonoBehaviour {
	private bool _isEnabled;
	/// <summary>
	/// Latches a press so a held button fires only once. It is cleared on release, and Show clears
	/// it too, so a fresh showing never starts latched.
	/// </summary>
	private bool _isTouchDetected;
	private Touch _touch;

	public GameObject GetReadyGameObject;
	public event EventHandler<EventArgs> PlayerReady;

	#region MonoBehaviour lifecycle functions
	
	private void Start() {
	}
	
	private void Update() {
		if (_isEnabled) {
			GetInputMouse();
		}
	}

	#endregion

	#region Input Handler

	private void GetInputMouse()
	{
		if (_isEnabled) {
			if (Input.GetMouseButtonDown(0) && !_isTouchDetected) {
				_isTouchDetected = true;
				
				HandleInput();
			}
			
			if (Input.GetMouseButtonUp(0)) {
				_isTouchDetected = false;
			}
		}
	}
	
	private void GetInputTouch()
	{
		if (_isEnabled) {
			_touch = Input.GetTouch(0);
			if (_touch.phase == TouchPhase.Began && !_isTouchDetected) {
				_isTouchDetected = true;
				
				HandleInput();
			}
			
			if (_touch.phase == TouchPhase.Ended || _touch.phase == TouchPhase.Canceled) {
				_isTouchDetected = false;
			}
		}
	}

	#endregion
	
	private void HandleInput() {
		// Disarmed before notifying, so a handler that calls Show again re-enables input instead
		// of having it switched off afterwards.
		_isEnabled = false;
		OnPlayerReady(EventArgs.Empty);
	}

	#region Event Notifier

	protected void OnPlayerReady(EventArgs args) {
		if (PlayerReady != null) {
			PlayerReady(this, args);
		}
	}

	#endregion
	
	#region Help screen show, hide functions
	
	
	public void Show() {
		GetReadyGameObject.SetActive(true);
		_isEnabled = true;
		_isTouchDetected = false;
	}
	
	public void Hide() {
		GetReadyGameObject.SetActive(false);
		_isEnabled = false;
	}

	#endregion
}

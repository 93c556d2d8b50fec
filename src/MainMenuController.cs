/*
 * Relays the main menu's three buttons as PlaySelected, LeaderBoardSelected and RateSelected
 * events. Only Play is gated by Enable and Disable: it hides the panel, raises its event and
 * disarms itself, so a double tap starts play once. Leaderboard and rate fire whenever they are
 * pressed.
 */
using System;
using UnityEngine;

public class MainMenuController : MonoBehaviour {
	private bool _isActive;
	
	public GameObject MenuPanelGameObject;
	
	#region Event Notifiers
	
	public event EventHandler<EventArgs> PlaySelected;
	public event EventHandler<EventArgs> LeaderBoardSelected;
	public event EventHandler<EventArgs> RateSelected;
	
	#endregion
	
	#region MonoBehaviour lifecycle functions
	
	private void Start() {
	}
	
	private void Update() {
	}
	
	#endregion
	
	#region Control Events
	
	public void PlayButtonSelected() {
		if (_isActive) {
			MenuPanelGameObject.SetActive(false);
			OnPlaySelected(EventArgs.Empty);
			// Cleared after raising the event, so an Enable call made inside a PlaySelected
			// handler would be overridden here.
			_isActive = false;
		}
	}
	
	public void LeaderBoardButtonSelected() {
		OnLeaderBoardSelected(EventArgs.Empty);
	}

	public void RateButtonSelected() {
		OnRateSelected(EventArgs.Empty);
	}
	
	#endregion
	
	#region Event Notifier
	
	protected void OnPlaySelected(EventArgs args) {
		if (PlaySelected != null) {
			PlaySelected(this, args);
		}
	}
	
	protected void OnLeaderBoardSelected(EventArgs args) {
		if (LeaderBoardSelected != null) {
			LeaderBoardSelected(this, args);
		}
	}

	protected void OnRateSelected(EventArgs args) {
		if (RateSelected != null) {
			RateSelected(this, args);
		}
	}
	
	#endregion
	
	#region Screen show, hide, enable, disable functions
	
	public void Show() {
		MenuPanelGameObject.SetActive(true);
	}
	
	public void Hide() {
		MenuPanelGameObject.SetActive(false);
	}
	
	public void Enable() {
		_isActive = true;
	}
	
	public void Disable() {
		_isActive = false;
	}
	
	#endregion
}

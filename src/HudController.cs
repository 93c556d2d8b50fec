/*
 * Toggles the HUD panel and, on UpdateScore, writes the current score from the shared
 * AppController's game state into ScoreLabel. Awake must have run first so the controller
 * reference is set.
 */
using UnityEngine;

public class HudController : MonoBehaviour {
	private AppController _appController;
	
	public GameObject HUDPanelGameObject;
	public UILabel ScoreLabel;
	
	#region MonoBehaviour lifecycle functions
	
	private void Awake() {
		_appController = AppController.GetSharedInstance();
	}
	
	private void Start() {
	}
	
	private void Update() {
	}

	#endregion

	public void Show() {
		HUDPanelGameObject.SetActive(true);
	}
	
	public void Hide() {
		HUDPanelGameObject.SetActive(false);
	}

	public void UpdateScore() {
		ScoreLabel.text = _appController.GameState.CurrentScore.ToString ();
	}
}

/*
 * Ties one play session together by listening for waypoint, collision and boost events, playing
 * sounds and sending commands to the obstacle, HUD, footer and fade components. Points count only
 * between StartGame and StopGame. The score lives in the shared AppController game state, so other
 * screens can read it. A collision stops obstacle spawning and the footer scroll, flashes the
 * screen, hides the HUD and then raises GameOver.
 */
using UnityEngine;
using System;

public class GameController : MonoBehaviour 
{
	public FooterAnimationController FooterAnimationController;
	public PropellerHeadController PropellerHeadController;
	public ObstacleController ObstacleController;
	public HudController HudController;
	public WayPointController WayPointController;
    public AudioController AudioController;
    public FadeScreenController FadeScreenController;
    private AppController _appController;

    /// <summary>
    /// Gates scoring only; collisions still end the game whether or not this is set.
    /// </summary>
    private bool _isGamePlaying;

    #region Events

    public event System.EventHandler<System.EventArgs> GameOver;

    #endregion


	// Use this for initialization
	void Start () {
		_appController = AppController.GetSharedInstance();

	    if(WayPointController != null)
	    {
	        WayPointController.WayPointPassed += WayPointController_WayPointPassed;
	    }

	    if(PropellerHeadController != null)
		{
			PropellerHeadController.CollidedWithObstacle += PropellerHeadController_CollidedWithObstacle;
			PropellerHeadController.FlightBoosted += PropellerHeadController_FlightBoosted;
		}
    }

	#region Event Handlers

    protected void WayPointController_WayPointPassed(object sender, System.EventArgs args)
    {
        if (_isGamePlaying)
        {
            AudioController.PlaySFXAudioClip(AudioClipItem.Point);
            // Stored on the shared game state, which GameOverController later reads as the final
            // score.
            _appController.GameState.CurrentScore ++;
            HudController.UpdateScore();
        }
    }

	protected void PropellerHeadController_CollidedWithObstacle(object sender, System.EventArgs args)
	{
		// Not gated by _isGamePlaying, so a collision outside a session still runs the whole
		// game-over sequence.
		AudioController.PlaySFXAudioClip(AudioClipItem.Hit);
		ObstacleController.StopObstacleGeneration();
		StopFooterAnimation();
		FadeScreenController.FlashScreen();
		OnGameOver(EventArgs.Empty);
	}

	protected void PropellerHeadController_FlightBoosted(object sender, System.EventArgs args)
	{
		AudioController.PlaySFXAudioClip(AudioClipItem.Fly);
	}
	#endregion

	#region Event Invokers

	private void OnGameOver(EventArgs args) 
	{
		HudController.Hide();
        if (GameOver != null)
            GameOver(this, args);
    }

	#endregion

	public void StartGame()
    {
        _isGamePlaying = true;
        PropellerHeadController.Show();
        ObstacleController.StartObstacleGeneration();
	}

    public void StopGame()
    {
        _isGamePlaying = false;
    }
	
	public void ShowHUD(bool shouldReset)
	{
        // Passing false keeps the current score, so the HUD reappears showing the score it had.
        if(shouldReset)
        {
		    _appController.GameState.CurrentScore = 0;
        }
		HudController.Show ();
		HudController.UpdateScore ();
	}
	
	public void HideHUD()
	{
		HudController.Hide ();
	}

	public void ClearAllObstacles()
	{
		ObstacleController.ClearAllObstacles();
	}
	
	public void StartFooterAnimation()
	{
		FooterAnimationController.StartAnimation();
	}
	
	public void StopFooterAnimation()
	{
		FooterAnimationController.StopAnimation();
    }
}

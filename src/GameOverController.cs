/*
 * Shows the game-over screen. Show saves a new high score if the run beat the stored one, then
 * starts a coroutine that animates the title, slides in the score card, counts the score up,
 * counts the best up when beaten, picks a medal and reveals the buttons. The animation uses the
 * best score loaded before saving, so it counts from the old best. A Play press is accepted once
 * per Enable, while leaderboard and rate fire on every press.
 */
using UnityEngine;
using System.Collections;
using System;

public class GameOverController : MonoBehaviour 
{
	public GameObject GameOverPanelGameObject;
	public GameObject GameOverTitleGameObject;
	public GameObject ScoreCardGameObject;
	public GameObject PlayButtonGameObject;
	public GameObject LeaderboardButtonGameObject;
	public GameObject GoldMedalGameObject;
	public GameObject SilverMedalGameObject;
	public GameObject BronzeMedalGameObject;
	public UILabel CurrentScoreLabel;
	public UILabel BestScoreLabel;

    public float scoreCountDuration = 1f;

    private GameState _gameState;
    private bool _isActive;
    private int _playerScore;
    private int _bestScore;
    /// <summary>
    /// Floor for the best score when choosing a medal; it is applied after the count-up, so the
    /// label still shows the real best.
    /// </summary>
    private int _defaultGoldMedalThreshold = 30;
    #region Events

    public event System.EventHandler<System.EventArgs> PlaySelected;
    public event System.EventHandler<System.EventArgs> LeaderBoardSelected;
    public event System.EventHandler<System.EventArgs> RateSelected;
	public event System.EventHandler<System.EventArgs> ScreenTransitioning;

	#endregion

	// Use this for initialization
	void Start () 
	{
	    _gameState = AppController.GetSharedInstance().GameState;
    }

	#region Event Handlers

	public void PlayButtonSelected()
    {
        if(_isActive)
        {
            OnPlaySelected(EventArgs.Empty);
            // Cleared after raising the event, so PlaySelected fires only once until Enable is
            // called again.
            _isActive = false;
        }
    }

    public void LeaderBoardButtonSelected()
    {
        OnLeaderBoardSelected(EventArgs.Empty);
    }

    public void RateButtonSelected()
    {
        OnRateSelected(EventArgs.Empty);
    }

	#endregion

	#region Event Invokers

	private void OnScreenItemTransitioning(EventArgs args)
	{
		if (ScreenTransitioning != null)
			ScreenTransitioning(args, null);
	}

	private void OnPlaySelected(EventArgs args) 
	{
		if (PlaySelected != null)
			PlaySelected(this, args);
    }

    private void OnLeaderBoardSelected(EventArgs args)
    {
        if (LeaderBoardSelected != null)
            LeaderBoardSelected(this, args);
    }

    private void OnRateSelected(EventArgs args)
    {
        if (RateSelected != null)
            RateSelected(this, args);
    }
	#endregion
	

	private void UpdatePlayerStats()
	{
		_playerScore = _gameState.CurrentScore;
		PlayerStats playerStats = PersistenceManager.GetPlayerStats();
		// Read before any save, so _bestScore keeps the old best for the animation and the medal
		// check.
		_bestScore = playerStats.HighScore;		
		if(_playerScore > _bestScore)
		{
			playerStats.HighScore = _playerScore;
			playerStats.IsSynced = false; 
			PersistenceManager.SavePlayerStats(playerStats);
		}
	}

    private IEnumerator _show()
    {
		GameOverTitleGameObject.SetActive(true);

		OnScreenItemTransitioning(EventArgs.Empty);
        UITweener alphaTweener = TweenAlpha.Begin(GameOverTitleGameObject, 0.25f, 0.5f);
		TweenPosition.Begin(GameOverTitleGameObject, 0.25f, new Vector3(0, 270, 0));
        // When the fade to half alpha ends, the title settles from y 270 to 257 and fades in
        // fully; the 0.75 s wait below covers both tweens.
        EventDelegate.Add(alphaTweener.onFinished, delegate
        {
			TweenPosition.Begin(GameOverTitleGameObject, 0.5f, new Vector3(0, 257, 0));
			TweenAlpha.Begin(GameOverTitleGameObject, 0.5f, 1);
		});
		
		yield return new WaitForSeconds(0.75f);

		// Placed off-screen first so the tween to y 55 slides it up into view.
		ScoreCardGameObject.transform.localPosition = new Vector3(0, -800, 0);
		ScoreCardGameObject.SetActive(true);
		BestScoreLabel.text = _bestScore.ToString();

		OnScreenItemTransitioning(EventArgs.Empty);
		TweenPosition.Begin(ScoreCardGameObject, 0.4f, new Vector3(0, 55, 0));

        yield return new WaitForSeconds(0.4f);

	    float actualScoreCountDuration = 0.1f;

        if(_playerScore > 10)
        {
            // Spreads the count over scoreCountDuration: a score of 50 with 1 s gives 0.02 s per
            // step, and scores of 10 or less use 0.1 s each.
            actualScoreCountDuration = scoreCountDuration/_playerScore;
        }

        if (actualScoreCountDuration < 0.01f)
        {
            // A score of 200 would give 0.005 s, so the floor makes the count take about 2 s
            // instead.
            actualScoreCountDuration = 0.01f;
        }

        // Inclusive bound, so the label shows every value from 0 to the score, which is score + 1
        // waits.
        for(int i = 0; i <= _playerScore; ++i)
        {
            CurrentScoreLabel.text = i.ToString();
            yield return new WaitForSeconds(actualScoreCountDuration);
        }

        if(_playerScore > _bestScore)
        {
            for(int i=_bestScore;i<=_playerScore;++i)
            {
                BestScoreLabel.text = i.ToString();
                yield return new WaitForSeconds(actualScoreCountDuration);
            }
        }

        // With an old best of 12 and a score of 25, the bar becomes 30, so 25 misses gold but
        // beats 15 and earns silver.
        if(_bestScore < _defaultGoldMedalThreshold)
        {
            _bestScore = _defaultGoldMedalThreshold;
        }

        if(_playerScore > _bestScore)
        {
            GoldMedalGameObject.SetActive(true);
        }
        else if(_playerScore > _bestScore/2)
        {
            SilverMedalGameObject.SetActive(true);
        }
        else if(_playerScore > _bestScore/3)
        {
            BronzeMedalGameObject.SetActive(true);
        }

        yield return new WaitForSeconds(0.25f);

        PlayButtonGameObject.SetActive(true);
        LeaderboardButtonGameObject.SetActive(true);
    }

    public void Show()
    {
        GameOverPanelGameObject.SetActive(true);
        GoldMedalGameObject.SetActive(false);
        SilverMedalGameObject.SetActive(false);
        BronzeMedalGameObject.SetActive(false);
        UpdatePlayerStats();
        // Started by name, so this string must match the coroutine method's name.
        StartCoroutine("_show");
    }

    public void Hide()
    {
        GameOverPanelGameObject.SetActive(false);
        GameOverTitleGameObject.SetActive(false);
        ScoreCardGameObject.transform.localPosition = new Vector3(0, -800, 0);
        ScoreCardGameObject.SetActive(false);
        PlayButtonGameObject.SetActive(false);
        LeaderboardButtonGameObject.SetActive(false);
    }

	public void Enable() 
	{
		_isActive = true;
	}

    public void Disable() 
    {
        _isActive = false;
    }
}

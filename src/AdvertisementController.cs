/*
 * Runs a looping ad slideshow. Each ad tweens to AdDisplayPosition, stays for DelayBetweenAds
 * seconds, then tweens to AdEndPosition. It then snaps back to AdInitialPosition before the next
 * ad enters. Update drives the timing from its own accumulated clock, and TweenPosition_onFinished
 * advances the state when each tween ends. _isScrollAnimationCompleted stops a new tween from
 * starting while one is still running.
 */
using UnityEngine;

public class AdvertisementController : MonoBehaviour {

	private  int _totalNumberOfAds;
	/// <summary>
	/// Starts at -1 so the first increment shows index 0; with three ads the order runs 0, 1, 2, 0.
	/// </summary>
	private int _currentShowingAdIndex = -1;

    private  float _lastAdShownTime;
    private float _currentTime;
    private  bool _isAdDisplayed;
    private  TweenPosition _tweenPosition;
    private bool _isScrollAnimationCompleted = true;
    /*
     * Make sure to set these variable from the editor with appropriate values.The next set of variables are all inspector vars
     * that needs to be set from the unity editor for proper ad slide display 
     */
    public  GameObject[] AdvertisementGameObjects;
    public  float AdScrollSpeed = 1f;
    public  float DelayBetweenAds = 2;
    public Vector3 AdInitialPosition = Vector3.zero;
    public Vector3 AdDisplayPosition = Vector3.zero;
    public Vector3 AdEndPosition = Vector3.zero;

	// Use this for initialization
	void Start ()
	{
		_totalNumberOfAds = AdvertisementGameObjects.Length; 
        // Starting the clock at the delay while _lastAdShownTime is still 0 makes the first ad
        // start on the first frame.
        _currentTime = DelayBetweenAds;

    }
	
	// Update is called once per frame
	void Update () 
	{
        if(_currentTime - _lastAdShownTime >= DelayBetweenAds )
        {
            if(_isAdDisplayed && _isScrollAnimationCompleted)
            {
                _isScrollAnimationCompleted = false;
                // No handler is added for the exit tween; the reset branch of
                // TweenPosition_onFinished relies on the handler added when this ad entered still
                // being attached.
                _tweenPosition = TweenPosition.Begin(AdvertisementGameObjects[_currentShowingAdIndex], AdScrollSpeed, AdEndPosition);
            }
            else if (_isScrollAnimationCompleted)
            {
               
                _currentShowingAdIndex++;
                if (_currentShowingAdIndex >= _totalNumberOfAds)
                {
                    _currentShowingAdIndex = 0;
                }
                _isScrollAnimationCompleted = false;
                _tweenPosition = TweenPosition.Begin(AdvertisementGameObjects[_currentShowingAdIndex], AdScrollSpeed, AdDisplayPosition);
                EventDelegate.Add(_tweenPosition.onFinished, TweenPosition_onFinished);
            }
        }
        _currentTime += Time.deltaTime;
	}

    protected void TweenPosition_onFinished()
    {
        if (_isAdDisplayed)
        {
            AdvertisementGameObjects[_currentShowingAdIndex].transform.localPosition = AdInitialPosition;
            EventDelegate.Remove(_tweenPosition.onFinished, TweenPosition_onFinished);
            _isAdDisplayed = false;
            _isScrollAnimationCompleted = true;
            // Backdating by one delay lets the next ad start on the next frame: with a 2 s delay
            // at clock 10 the stored time is 8, and 10 - 8 >= 2.
            _lastAdShownTime = _currentTime - DelayBetweenAds;
        }
        else
        {
            _isAdDisplayed = true;
            _isScrollAnimationCompleted = true;
            _lastAdShownTime = _currentTime;
        }
    }
}

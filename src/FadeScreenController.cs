/*
 * Drives two panels with NGUI alpha tweens. The flash panel rises to flashAlpha and then falls
 * back to transparent. The fade panel moves between opaque and transparent, and its last completed
 * alpha is tracked so the next fade first snaps to the correct starting value.
 */
using UnityEngine;

	public class FadeScreenController:MonoBehaviour
	{				
			public GameObject flashPanel;
			public GameObject fadePanel;
			public float flashDuration = 0.5f;
			public float flashAlpha = 0.75f;
			public float fadeDuration = .75f;
			private float _currentFadeAlpha = 1f;
						
			#region Flash Screen Methods
		
			public void FlashScreen ()
			{
					flashPanel.SetActive (true);
					// A zero-duration tween resets the panel to transparent, so each flash starts
					// from 0 even if an earlier flash is still running.
					TweenAlpha.Begin (flashPanel, 0f, 0f);
					UITweener flashTween = TweenAlpha.Begin (flashPanel, flashDuration, flashAlpha);			
					
					EventDelegate.Add (flashTween.onFinished, delegate() {
							TweenAlpha.Begin (flashPanel, flashDuration, 0f);
					});
			}
		
			#endregion
		
			#region Fade Screen Methods
		
			public void FadeInScreen (bool disableOnComplete = false)
			{
					fadePanel.SetActive (true);
			
					if (_currentFadeAlpha != 1f) {
							TweenAlpha.Begin (fadePanel, 0f, 1f);
					}
			
					UITweener fadeInTween = TweenAlpha.Begin (fadePanel, fadeDuration, 0f);
			
					// Set, unlike Add, replaces earlier finish handlers, so only the most recent
					// fade's callback updates _currentFadeAlpha.
					EventDelegate.Set (fadeInTween.onFinished, delegate() {
							_currentFadeAlpha = 0f;
							if (disableOnComplete) {
									fadePanel.SetActive (false);
							}
					});
			}
			
			public void FadeOutScreen (bool disableOnComplete = false)
			{
					fadePanel.SetActive (true);
			
					if (_currentFadeAlpha != 0f) {
							TweenAlpha.Begin (fadePanel, 0f, 0f);
					}
			
					UITweener fadeOutTween = TweenAlpha.Begin (fadePanel, fadeDuration, 1f);
			
					EventDelegate.Set (fadeOutTween.onFinished, delegate() {
							_currentFadeAlpha = 1f;
							if (disableOnComplete) {
									fadePanel.SetActive (false);
							}
					});
			}
		
			#endregion
	}

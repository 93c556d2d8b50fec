/*
 * Maps AudioClipItem values to the assigned clips and plays them on this object's AudioSource. A
 * clip plays either as an overlapping one-shot or as the source's own looping clip. It can also
 * play after a delay, through a coroutine that starts the source's clip once the wait ends.
 */
using UnityEngine;
using System.Collections;

	public class AudioController : MonoBehaviour
	{				
			public AudioClip Fly;
			public AudioClip Hit;
			public AudioClip Die;
			public AudioClip Point;
			public AudioClip ScreenTransition;

			void Start ()
			{
			}
			
			IEnumerator PlaySFXAudioAfterSeconds (float timeDuration)
			{
					yield return new WaitForSeconds (timeDuration);
				
					if (audio.clip != null) {
							audio.Play ();
					}
			}
		
			/// <summary>
			/// Returns null for any item with no matching case, or whose clip field was left
			/// unassigned in the inspector.
			/// </summary>
			AudioClip GetAudioClipToPlay (AudioClipItem audioClipItem)
			{
					AudioClip result = null;			
					switch (audioClipItem) {
					case AudioClipItem.Die:							
							result = Die;
							break;

					case AudioClipItem.Fly:						
							result = Fly;
							break;
					
					case AudioClipItem.Hit:							
							result = Hit;
							break;
					
					case AudioClipItem.Point:									
							result = Point;
							break;
					
					case AudioClipItem.ScreenTransition:						
							result = ScreenTransition;
							break;

					default:
							break;
					}
			
					return result;
			}

			public void PlaySFXAudioClip (AudioClipItem audioClipItem, bool isLoop = false)
			{
					AudioClip audioClip = GetAudioClipToPlay (audioClipItem);
		
					// Looping needs the source's own clip, while one-shots leave the current clip
					// and loop flag untouched, so a loop started earlier keeps playing underneath.
					if (isLoop) {
							audio.loop = isLoop;
							audio.clip = audioClip;	
							audio.Play();
					} else {			
							audio.PlayOneShot (audioClip);
					}
			}	
		
			public void PlaySFXAudioClipWithDelay (AudioClipItem audioClipItem, bool isLoop, float timeDelay)
			{
					AudioClip  audioClip = GetAudioClipToPlay (audioClipItem); 
			
					audio.loop = isLoop;
					audio.clip = audioClip;
					StartCoroutine ("PlaySFXAudioAfterSeconds", timeDelay);
			}	
	}

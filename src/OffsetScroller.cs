/*
 * Scrolls the shared material's main texture along x each frame, and restores the offset saved at
 * Start when disabled.
 */
using UnityEngine;

	public class OffsetScroller : MonoBehaviour
	{
			public float scrollSpeed;
			private Vector2 savedOffset;
		
			void Start ()
			{
					savedOffset = renderer.sharedMaterial.GetTextureOffset ("_MainTex");
			}
		
			void Update ()
			{
					// At time 3.5 with speed 0.4 the product is 1.4, which wraps to 0.4.
					float x = Mathf.Repeat (Time.time * scrollSpeed, 1);
					Vector2 offset = new Vector2 (x, savedOffset.y);
					renderer.sharedMaterial.SetTextureOffset ("_MainTex", offset);
			}
		
			void OnDisable ()
			{
					renderer.sharedMaterial.SetTextureOffset ("_MainTex", savedOffset);
			}
	}

/*
 * Scrolls the main texture horizontally in a wrapping loop while enabled, and restores the
 * starting offset when disabled.
 */
using UnityEngine;

public class FooterAnimationController : MonoBehaviour 
{
	private bool _animationEnabled;
	public float scrollSpeed = -0.15f;
	private float _scrollOffsetX;
	private Vector2 _scrollOffset;
	private Vector2 _initialOffset;
		
	// Use this for initialization
	void Start () 
	{
		StartAnimation();
        _initialOffset = renderer.sharedMaterial.GetTextureOffset("_MainTex");
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(_animationEnabled)
		{
			// Repeat wraps into [0, 1): with speed -0.15 at 2 s, -0.3 becomes 0.7.
			_scrollOffsetX = Mathf.Repeat(Time.time * scrollSpeed, 1);
			_scrollOffset = new Vector2(_scrollOffsetX, _initialOffset.y);
			renderer.sharedMaterial.SetTextureOffset("_MainTex", _scrollOffset);
		}
	}

    void OnDisable() 
    {
        // The shared material is edited, so without this reset the offset would stay changed on
        // every renderer using it.
        renderer.sharedMaterial.SetTextureOffset("_MainTex", _initialOffset);    
    }

	public void StartAnimation()
	{	
		_animationEnabled = true;
	}
	
	public void StopAnimation()
	{
		_animationEnabled = false;
	}
}

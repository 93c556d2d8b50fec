/*
 * Flies a character vertically: while flying, each frame reads touch input, and every tap raises
 * an upward force that decays while a falling pull grows. Trigger contacts with obstacles, outer
 * sky and the boundary stop input, crash the propeller animation and raise CollidedWithObstacle at
 * most once per round. FlightBoosted is raised on each accepted tap. Callers are expected to run
 * ReadyGame to reset state and position, then Show to start flight, and Hide to deactivate.
 */
using UnityEngine;
using System;

public class PropellerHeadController : MonoBehaviour {

	public event EventHandler<System.EventArgs> CollidedWithObstacle;
	public event EventHandler<System.EventArgs> FlightBoosted;

	private bool _landedGround = false;
	/// <summary>
	/// Ensures CollidedWithObstacle fires at most once until ReadyGame clears it.
	/// </summary>
	private bool _hasTriggeredCollision = false;
	/// <summary>
	/// Once set, input is ignored and later obstacle hits do not overwrite the recorded impact
	/// height.
	/// </summary>
	private bool _hasCollided = false;
	private bool _isFlying = false;
	private bool _isFlyingUp = false;
	private bool _isTouchDetected = false;
	
	/// <summary>
	/// Vertical speed is _forceToApply minus _gravity, in units per second.
	/// </summary>
	private float _forceToApply = 0f;
	private float _gravity = 0f;

	/// <summary>
	/// A fall from this height or higher takes the full maxImpactHeightFallTime; lower heights
	/// scale the time down linearly.
	/// </summary>
	private const float maxImpactHeight = 7.8f;
	private const float maxImpactHeightFallTime = 0.72f;
	private float actualImpactHeight = 0f;

	/// <summary>
	/// floorHitPoint is the ground used to measure impact height, and bottomCharacterHitPoint is
	/// the lowest y Update lets the character reach.
	/// </summary>
	private const float floorHitPoint = -2.97f;
	private const float bottomCharacterHitPoint = -2.9f;
	private const string kOuterSkyTag = "OuterSky";
	private const string kWaypointTag = "Waypoint";
	private const string kBoundaryTag = "Boundary";
	
	Touch _touch;

	private Vector3 _tempPosition = Vector3.zero;
	private Vector3 obstacleImpactPosition = new Vector3();

	private bool _hitObstacle = false;

	public GameObject PropellerHeadGameObject;
	private string obstacleTag = "Obstacle";

	public float IntialForce = 5f;
	public float ForcePerTap = 0.5f;
	public float FallAccelaration = 0.5f;
	public Vector3 InitialPosition = new Vector3(-1.5f, 0f, 0f);

	/// <summary>
	/// With defaults, Show starts at 5.5 units/s upward; force loses 1 per second and gravity gains
	/// 0.5, so the rise stops after about 3.67 s (5.5 - t - 0.5t = 0).
	/// </summary>
	private void Update() {
		if (_isFlying) {
			GetInputTouch ();

			//Position
			Vector3 vel = new Vector3 (0f, _forceToApply - _gravity, 0f);
			_tempPosition = transform.localPosition;
			_tempPosition.y += Time.deltaTime * vel.y;

			// A step that would reach the bottom clamps y there and ends flight, which only Show
			// restarts.
			if (_tempPosition.y > bottomCharacterHitPoint) {
				transform.localPosition = _tempPosition;
				
				_forceToApply = _forceToApply - Time.deltaTime;
				_gravity = _gravity + FallAccelaration * Time.deltaTime;
			} else {
				_isFlying = false;
				_tempPosition.y = bottomCharacterHitPoint;
				this.transform.localPosition = _tempPosition;
			}
		}
	}

	private void OnTriggerEnter2D(Collider2D collider)
	{
		if (string.Compare(collider.tag, kWaypointTag) == 0) {
			return;
		}

		// Zeroing force and gravity while _isFlying stays true makes the character drop from rest,
		// with gravity growing again in Update.
		if (string.Compare(collider.tag, kOuterSkyTag) == 0 || string.Compare(collider.tag, obstacleTag) == 0) {
			if (_hitObstacle) {
				return;
			}
			_hitObstacle = true;
			_gravity = 0f;
			_forceToApply = 0f;

			if (!_hasCollided) {
				obstacleImpactPosition = PropellerHeadGameObject.transform.position;
				actualImpactHeight = obstacleImpactPosition.y - floorHitPoint;
			}

			_hasCollided = true;
			CrashPropeller(collider.tag);
		}

		// The first boundary contact clears _hasCollided so the crash runs for the boundary even
		// after an obstacle hit; later boundary contacts do nothing.
		if (string.Compare (collider.tag, kBoundaryTag) == 0) {
			if (!_landedGround) {
				_landedGround = true;
				_hasCollided = false;
			}
			
			if (!_hasCollided) {
				_hasCollided = true;
				CrashPropeller(collider.tag);
			}
		}

		if (_hasCollided && !_hasTriggeredCollision) {
			_hasTriggeredCollision = true;
			OnCollidedWithObstacle (System.EventArgs.Empty);
		}
	}

	private void StartPropeller() {
		PropellerHeadGameObject.transform.localRotation = Quaternion.Euler (0f, 0f, 0f);
		PropellerHeadGameObject.GetComponent<Animator> ().speed = 1f;
	}

	/// <summary>
	/// For obstacles and outer sky, the fall time scales with impact height; e.g. 3.9 above the
	/// floor gives ratio 0.5 and a 0.36 s rotation tween. Boundary crashes only stop the animator.
	/// </summary>
	private void CrashPropeller(string obstacle) {
		PropellerHeadGameObject.GetComponent<Animator> ().speed = 0f;

		//if this is an outer sky, or normal point, we need to animate it to fall and smack the ground
		if (string.Compare (obstacle, kOuterSkyTag) == 0 || string.Compare (obstacle, obstacleTag) == 0) {
			float ratio = actualImpactHeight / maxImpactHeight;
			if (ratio > 1f) {
				ratio = 1f;
			}
			float duration = maxImpactHeightFallTime * ratio;

			TweenRotation tweenRotation = PropellerHeadGameObject.GetComponent<TweenRotation> ();
			tweenRotation.duration = duration;
			tweenRotation.ResetToBeginning ();
			tweenRotation.PlayForward ();
		}
	}

	/// <summary>
	/// Clearing gravity makes every tap restart the fall acceleration from zero.
	/// </summary>
	private void Boost() {
		_gravity = 0f;
		_forceToApply = _forceToApply + ForcePerTap;
	}

	private void GetInputMouse() {
		if (_isFlying && !_hasCollided) {
			if (Input.GetMouseButtonDown (0) && !_isTouchDetected) {
				_isTouchDetected = true;
				Boost ();
				OnFlightBoosted (new EventArgs());
			}

			if (Input.GetMouseButtonUp (0)) {
				_isTouchDetected = false;
			}
		}
	}
	
	/// <summary>
	/// Only the first touch counts, and _isTouchDetected allows one boost per touch until it ends
	/// or is cancelled.
	/// </summary>
	private void GetInputTouch() {
		if (_isFlying && !_hasCollided && Input.touchCount > 0) {
			_touch = Input.GetTouch(0);
			if (_touch.phase == TouchPhase.Began && !_isTouchDetected) {
				_isTouchDetected = true;
				Boost ();
				OnFlightBoosted (new EventArgs());
			}
			if (_touch.phase == TouchPhase.Canceled || _touch.phase == TouchPhase.Ended) {
				_isTouchDetected = false;
			}
		}
	}

	protected void OnCollidedWithObstacle(EventArgs args) {
		if (CollidedWithObstacle != null) {
			CollidedWithObstacle (this, args);
		}
	}
	
	protected void OnFlightBoosted(EventArgs args) {
		if (FlightBoosted != null) {
			FlightBoosted(this, args);
		}
	}

	/// <summary>
	/// Resets the collision flags, restarts the propeller animator and rotation, places the object
	/// at InitialPosition and enables the TweenPosition; flight itself only begins in Show.
	/// </summary>
	public void ReadyGame() {
		PropellerHeadGameObject.SetActive (true);
		_hasCollided = false;
		_landedGround = false;
		_hitObstacle = false;
		_hasTriggeredCollision = false;
		_isTouchDetected = false;
		StartPropeller ();
		this.transform.position = InitialPosition;

		TweenPosition tweenPosition = (TweenPosition) PropellerHeadGameObject.gameObject.GetComponent(typeof(TweenPosition));
		tweenPosition.enabled = true;
	}

	/// <summary>
	/// Disables the TweenPosition that ReadyGame enabled and launches with IntialForce plus one
	/// tap's force, 5.5 with the defaults.
	/// </summary>
	public void Show() {
		TweenPosition tweenPosition = (TweenPosition) PropellerHeadGameObject.gameObject.GetComponent(typeof(TweenPosition));
		tweenPosition.enabled = false;

		_forceToApply = IntialForce + ForcePerTap;
		_gravity = 0f;
		_isFlying = true;
	}

	public void Hide() {
		PropellerHeadGameObject.SetActive (false);
		_isFlying = false;
	}
}

/*
 * Spawns pairs of pillars from ObstaclePool while running: one at a random height and its partner
 * a fixed gap lower, each pushed from ObstacleInitialPosition toward ObstacleEndPosition. Timing
 * uses its own clock advanced by Time.deltaTime, so it only moves while running.
 * StartObstacleGeneration copies the public tuning fields into private working values, so every
 * restart returns to the base difficulty, and every LevelProgressionThreshold pairs the gap
 * narrows. StopObstacleGeneration freezes every pillar the pool has in use without returning them
 * to it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ObstacleController : MonoBehaviour {
	private bool _isRunning;
	private float _currentTime;
	private float _lastObstacleInitializedTime;
	private float _spaceBetweenUpAndDownObstacle;
	private float _obstacleSpeed;
	private float _timeIntervalBetweenObstacles;
	private int _currentObstacleCount;
	
	public ObstaclePool ObstaclePool;
	public float SpaceBetweenUpAndDownObstacle = 8.0f;
	public float ObstacleInitialPosition = 6.0f;
	public float ObstacleEndPosition = -6.0f;
	public float TimeIntervalBetweenObstacles = 2.0f;
	public float ObstacleSpeed = 3.0f;
	public float LevelProgressionThreshold = 50.0f;
	public float LevelProgressionSpaceBetweenUpAndDownObstacleValue = 0.1f;
	public float LevelProgressionSpaceBetweenUpAndDownObstacleMinValue = 7.5f;
	public float LevelProgressionObstacleSpeedValue = 0.25f;
	public float LevelProgressionTimeIntervalBetweenObstaclesMinValue = 0.25f;


	#region MonoBehaviour lifecycle functions
	
	private void Update() {
		if (_isRunning) {
			// The test is strictly greater. With defaults the clock starts at 2.0 and the last
			// spawn at 0, so the first pair spawns on the second running frame and then roughly
			// once per interval.
			if (_currentTime - _lastObstacleInitializedTime > _timeIntervalBetweenObstacles) {
				float upperOffset = UnityEngine.Random.Range(6.2f, 9.5f);
				// Example: an upper offset of 8.0 with the default gap of 8.0 puts the other
				// pillar at 0.0; a narrower gap moves it up.
				float lowerOffset = upperOffset - _spaceBetweenUpAndDownObstacle;
				
				GameObject obstacleDownGameObject = ObstaclePool.GetObstacleDownGameObject();
				Obstacle obstacle = (Obstacle)obstacleDownGameObject.GetComponent(typeof(Obstacle));
				obstacle.StartPosition = ObstacleInitialPosition;
				obstacle.EndPosition = ObstacleEndPosition;
				obstacle.OffsetFromScreenCenter = upperOffset;
				obstacle.Speed = _obstacleSpeed;
				obstacle.StartMoving();
				
				GameObject obstacleUpGameObject = ObstaclePool.GetObstacleUpGameObject();
				obstacle = (Obstacle)obstacleUpGameObject.GetComponent(typeof(Obstacle));
				obstacle.StartPosition = ObstacleInitialPosition;
				obstacle.EndPosition = ObstacleEndPosition;
				obstacle.OffsetFromScreenCenter = lowerOffset;
				obstacle.Speed = _obstacleSpeed;
				obstacle.StartMoving();

				// Keep a count of recently initialized obstacles to track whether to make next set of obstacles harder to cross
				_currentObstacleCount++;

				_lastObstacleInitializedTime = _currentTime;

				// Each cycle narrows the gap by 0.1 until it reaches the 7.5 floor. A step that
				// goes below the floor is clamped to it at once.
				if (_currentObstacleCount >= LevelProgressionThreshold) {
					// Update current obstacle spacing value
					if (_spaceBetweenUpAndDownObstacle > LevelProgressionSpaceBetweenUpAndDownObstacleMinValue) {
						_spaceBetweenUpAndDownObstacle -= LevelProgressionSpaceBetweenUpAndDownObstacleValue;
					}
					if (_spaceBetweenUpAndDownObstacle < LevelProgressionSpaceBetweenUpAndDownObstacleMinValue) {
						_spaceBetweenUpAndDownObstacle = LevelProgressionSpaceBetweenUpAndDownObstacleMinValue;
					}

					// Obstacles reset after each progression cycle
					_currentObstacleCount = 0;
				}
			}

			// Advanced after the check, so each spawn decision uses the clock as it stood at the
			// end of the previous frame.
			_currentTime += Time.deltaTime;
		}
	}

	#endregion

	#region Obstacle Controller specific methods

	public void StartObstacleGeneration() {
		// Ensures that first obstacle comes after some delay
		_currentTime = TimeIntervalBetweenObstacles;
		_lastObstacleInitializedTime = 0;
		_currentObstacleCount = 0;
		_spaceBetweenUpAndDownObstacle = SpaceBetweenUpAndDownObstacle;
		_obstacleSpeed = ObstacleSpeed;
		_timeIntervalBetweenObstacles = TimeIntervalBetweenObstacles;
		_isRunning = true;
	}

	public void StopObstacleGeneration() {
		_isRunning = false;

		// This is the pool's live used list. Pillars are only stopped, not freed, so they stay in
		// it until ClearAllObstacles empties the pool.
		List<GameObject> obstacleList = ObstaclePool.GetCurrentObstacles();
		foreach (GameObject eachObstacle in obstacleList) {
			Obstacle obstacle = (Obstacle)eachObstacle.GetComponent(typeof(Obstacle));
			obstacle.StopMoving();
		}
	}

	public void ClearAllObstacles() {
		ObstaclePool.ClearPool();
	}
	
	#endregion
}

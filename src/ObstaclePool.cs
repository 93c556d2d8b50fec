using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses pillar objects. The used list holds moving pillars and the free list holds pillars
/// waiting for reuse.
/// </summary>
public class ObstaclePool : MonoBehaviour {
	private List<GameObject> _freeObstacleList;
	private List<GameObject> _usedObstacleList;

	public GameObject ObstaclePrefab;

	#region MonoBehaviour lifecycle functions
	
	private void Start() {
		_freeObstacleList = new List<GameObject>();
		_usedObstacleList = new List<GameObject>();
	}
	
	private void Update() {
	}
	
	#endregion

	#region Obstacle Pool specific methods

	/// <summary>
	/// The flip is undone on return, so every free pillar is stored facing down and can be reused
	/// in either direction.
	/// </summary>
	private void Obstacle_ObstacleMovedOffScreen(object sender, EventArgs args) {
		if (sender != null) {
			Obstacle obstacle = sender as Obstacle;
			GameObject obstacleGameObject = obstacle.gameObject;

			// Up going pillars needs to be flipped
			if (obstacle.Direction == (int)ObstacleDirection.Up) {
				obstacleGameObject.transform.Rotate(-180, 0, 0);
				obstacle.Direction = (int)ObstacleDirection.Down;
			}

			// Pillar reached end of screen. Cache back to free list
			_freeObstacleList.Add(obstacleGameObject);
			_usedObstacleList.Remove(obstacleGameObject);
		}
	}

	/// <summary>
	/// Only newly instantiated pillars get the off-screen handler, so reused pillars must keep
	/// their original subscription.
	/// </summary>
	private GameObject GetObstacleGameObject(int direction) {
		// Is there an obstacle in free list?
		if (_freeObstacleList.Count > 0) {
			// Get from free list
			GameObject obstacleGameObject = _freeObstacleList[0];

			// Add to used list
			_usedObstacleList.Add(obstacleGameObject);
			
			// Remove from free list
			_freeObstacleList.Remove(obstacleGameObject);

			// Up going pillars need to be flipped
			if (direction == (int)ObstacleDirection.Up) {
				obstacleGameObject.transform.Rotate(180, 0, 0);
			}

			Obstacle obstacle = (Obstacle)obstacleGameObject.GetComponent(typeof(Obstacle));
			obstacle.Direction = direction;

			return obstacleGameObject;

		} else {
			// If free list doesn't contain any obstacles that can be reused then instantiate
			// New pillars are instantiated only when the free list is empty, so the pool grows to
			// the peak number of pillars on screen.
			GameObject obstacleGameObject = (GameObject)UnityEngine.Object.Instantiate(ObstaclePrefab);

			// Up going pillars need to be flipped
			if (direction == (int)ObstacleDirection.Up) {
				obstacleGameObject.transform.Rotate(180, 0, 0);
			}

			Obstacle obstacle = (Obstacle)obstacleGameObject.GetComponent(typeof(Obstacle));
			obstacle.Direction = direction;
			obstacle.ObstacleMovedOffScreen += Obstacle_ObstacleMovedOffScreen;

			// Add to used list
			_usedObstacleList.Add(obstacleGameObject);

			return obstacleGameObject;
		}
	}

	// Clear everything from pools
	public void ClearPool() {
		// Only used pillars are unsubscribed, because free pillars have already finished moving.
		foreach (GameObject eachObstacleGameObject in _usedObstacleList) {
			if (eachObstacleGameObject != null) {
				Obstacle obstacle = (Obstacle)eachObstacleGameObject.GetComponent(typeof(Obstacle));
				obstacle.ObstacleMovedOffScreen -= Obstacle_ObstacleMovedOffScreen;
				UnityEngine.Object.Destroy(eachObstacleGameObject);
			}
		}

		foreach (GameObject eachObstacleGameObject in _freeObstacleList) {
			if (eachObstacleGameObject != null) {
				UnityEngine.Object.Destroy(eachObstacleGameObject);
			}
		}

		// Both lists are emptied after destroying, so the next round instantiates fresh pillars.
		_usedObstacleList.Clear();
		_freeObstacleList.Clear();
	}

	public GameObject GetObstacleDownGameObject() {
		return GetObstacleGameObject((int)ObstacleDirection.Down);
	}
	
	public GameObject GetObstacleUpGameObject() {
		return GetObstacleGameObject((int)ObstacleDirection.Up);
	}

	/// <summary>
	/// Returns the live list, not a copy. A pillar leaving the screen modifies it, so callers
	/// should not iterate across frames.
	/// </summary>
	public List<GameObject> GetCurrentObstacles() {
		return _usedObstacleList;
	}

	#endregion
}

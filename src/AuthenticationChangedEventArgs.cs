/*
 * Carries one authentication flag from OnlineGameManager's AuthenticationChanged event to
 * subscribers such as GameSceneController.
 */
using System;

public class AuthenticationChangedEventArgs : EventArgs {
	private bool _isAuthenticated;

	public AuthenticationChangedEventArgs(bool isAuthenticated) {
		_isAuthenticated = isAuthenticated;
	}

	public bool IsAuthenticated {
		get {
			return _isAuthenticated;
		}
		set {
			_isAuthenticated = value;
		}
	}
}

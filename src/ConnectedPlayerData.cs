/// <summary>
/// Mutable holder for a player's id and name. The parameterless constructor starts both as empty
/// strings, while the other stores whatever it is given, null included.
/// </summary>
public class ConnectedPlayerData {
	private string _playerId;
	private string _playerName;

	public ConnectedPlayerData() {
		_playerId = string.Empty;
		_playerName = string.Empty;
	}
	
	public ConnectedPlayerData(string playerId, string playerName) {
		_playerId = playerId;
		_playerName = playerName;
	}
	
	public string PlayerId {
		get {
			return _playerId;
		}
		set {
			_playerId = value;
		}
	}
	
	public string PlayerName {
		get {
			return _playerName;
		}
		set {
			_playerName = value;
		}
	}
}

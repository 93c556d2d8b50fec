/*
 * Holds one connected player's id and name as a plain value struct.
 */
using UnityEngine;

public struct BGConnectedPlayerData {
	
	public string PlayerId;
	public string PlayerName;
}

/// <summary>
/// Target shape that NotifyGameCenterAuthenticationChanged parses native JSON into, and only
/// IsAuthenticated is read there.
/// </summary>
public class BGLocalPlayerDataJson {
	public bool IsAuthenticated;
	public BGConnectedPlayerData[] LocalPlayerData;
}

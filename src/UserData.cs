/// <summary>
/// Holds the player's PlayerData, created afresh with each UserData.
/// </summary>
[System.Serializable]
public class UserData
{
	public PlayerData playerData = new PlayerData();
}

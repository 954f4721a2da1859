/// <summary>
/// Serializable holder of two strings, each preset to ten 1 characters.
/// </summary>
[System.Serializable]
public class TutorialConfig
{
	public string enabled_players1 = "1111111111";
	public string enabled_players2 = "1111111111";
}

/// <summary>
/// Top-level game states, from Main through PLAYER_STATS, numbered from zero.
/// </summary>
public enum GameState
{
	Main,
	Options,
	Tutorial,
	Friendly2,
	Friendly,
	CompetitionCreation,
	Competition,
	Career,
	Editor,
	Penalties,
	PLAYER_STATS
}

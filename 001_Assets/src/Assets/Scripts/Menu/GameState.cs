public enum GameState
{
	Main,
	Options,
	Friendly,
	Friendly2,
	Tutorial,
	CompetitionCreation,
	Competition,
	Career,
	Editor,
	Penalties
}

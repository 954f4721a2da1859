/// <summary>
/// Eight competition menu states, from Menu through ReloadMenu, numbered from zero.
/// </summary>
public enum CompetitionState
{
	Menu,
	Standings,
	GroupBoard,
	FinalsGames,
	Calendar,
	Market,
	Rankings,
	ReloadMenu
}

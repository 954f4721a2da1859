/// <summary>
/// Values follow declaration order from zero, so Win is the default value.
/// </summary>
public enum CareerSuccessConditions {
	Win, // Win by whatever it takes
	PlayerScore, // Player scores goals... Normal. You must tell him how many goals he has to score.
	NoCards, // No cards... Normal. You must tell him how many bookings he has to get.
	NoGoalsAgainst, // Clean sheet. I mean, player does not get any goals against
	GOLDEN_GOAL,
	SUPERGOAL
}

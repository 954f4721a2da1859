/// <summary>
/// Static flag, false at start, for other code to set and read.
/// </summary>
public class BurstlyReward
{
	public static bool shouldUpdateGoldenBalls = false;
}

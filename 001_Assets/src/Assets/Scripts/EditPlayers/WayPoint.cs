/// <summary>
/// Six waypoint action kinds, from Enter through Jump, with default numbering.
/// </summary>
public enum WayPointType
{
	Enter,
	Shoot,
	Pass,
	Steal,
	Tackle,
	Jump
}

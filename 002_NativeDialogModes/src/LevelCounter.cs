/// <summary>
/// Index of the level being played, 0 to 20 (0 is Level_1). The level buttons set it before a level
/// loads.
/// </summary>
public class LevelCounter
{
	public static int LevelCount = 0;
}

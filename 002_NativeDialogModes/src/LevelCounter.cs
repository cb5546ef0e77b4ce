/// <summary>
/// Index of the level being played, 0 to 20 (0 is Level_1). Nothing in these scripts writes it: it
/// keeps its start value 0 unless a caller sets it before a level loads.
/// </summary>
public class LevelCounter
{
	public static int LevelCount = 0;
}

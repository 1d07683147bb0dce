/// <summary>
/// Level plan of the air-shooter mode, built from the level number alone with LevelManager's
/// rules.
/// </summary>
public class AsLevelManager : LevelManager
{
	public AsLevelManager(int levelNumber) : base(levelNumber)
	{
	}

	public int getTotalEnemies()
	{
		return getCurrentLevelTotalEnemies();
	}
}

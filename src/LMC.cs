/// <summary>
/// Level state shared by the gameplay scripts.
/// </summary>
public static class LMC
{
	public static LevelData currentLevelData;
	public static bool isTestMode = false;
	public static bool gameplayOver;
	public static int g_enemyUnitsRemaining;
	public static int g_enemiesEscaped;
	public static int totalEnemyUnitsInScene;
}

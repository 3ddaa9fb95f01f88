/// <summary>
/// Values shared by the whole game for the run.
/// </summary>
public class Constants
{
    /// AI shots fired, wrapping at 4 (AIController).
    public static int shotsInterval;
    /// Hits on non-player units, wrapping at 20 (HealthController).
    public static int shotsEnemyengaged;
    public static int currentCash;
    public static int currentCoin;
    public static int Selected_Level;
    /// The step reached in the first tutorial.
    public static int tutorialIncremental;
    /// True while the player's aim is on an enemy tank (KillShotSetting).
    public static bool directlyAimingOnEnemy;
    public static bool IsTopDownAllowd;
}

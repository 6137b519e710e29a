/// <summary>
/// The state of the current run.
/// </summary>
public class GameDate
{
    public static bool gamePuash = false;

    public static GameStatus gameStatus = GameStatus.Gaming;

    public static float speedMultiple = 1;

    // Car sets 2 while the throttle is held.
    public static float throttleSpeed = 1;

    public static float gameDistance = 0;

    public static int hitCarNumber = 0;
}

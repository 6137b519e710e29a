/// <summary>
/// Run state kept in GameDate.gameStatus; Start sets Gaming, and GameManger.GameOver sets GameOver.
/// </summary>
public enum GameStatus
{
    Gaming,
    GameOver
}

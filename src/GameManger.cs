/*
 * Exposes the player car through getCurCar once Awake has run; Start resets GameDate's run values
 * and calls the car's Init, and GameOver ends the run.
 */
using UnityEngine;

public class GameManger : MonoBehaviour
{
    private static GameManger inter;

    public Car curCar;

    public static Car getCurCar
    {
        get { return inter.curCar; }
    }

    private void Awake()
    {
        inter = this;
    }

    // Starts a new run.
    void Start()
    {
        GameDate.gameStatus = GameStatus.Gaming;
        GameDate.gameDistance = 0;
        GameDate.hitCarNumber = 0;
        curCar.Init();
    }

    public static void GameOver()
    {
        GameDate.gameStatus = GameStatus.GameOver;
    }
}

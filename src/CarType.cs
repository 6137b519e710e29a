/// <summary>
/// Car roles; Scene tags Player cars Player and makes them motorcycles, and tags others Enemy.
/// </summary>
public enum CarType
{
    Player,
    GeneralAI,
    BlockAI
}

public class GameSetting
{
    public static bool aiShiftOff = false;

    /// <summary>
    /// Half the road's width. Lanes sit at x = -4, 0 and 4, and a move into an outer lane ends
    /// only once x is past ±4, so this must be above 4.
    /// </summary>
    public static float maxShiftDir = 5;
}

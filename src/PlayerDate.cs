/*
 * Reads gold from PlayerPrefs once, on first use; Save writes it back, so unsaved changes stay
 * only in memory.
 */
using UnityEngine;

/// <summary>
/// The player's saved data.
/// </summary>
public class PlayerDate
{
    public static int playerGold;

    static PlayerDate()
    {
        playerGold = PlayerPrefs.GetInt("PlayerGold");
    }

    public static void Save()
    {
        PlayerPrefs.SetInt("PlayerGold", playerGold);
        PlayerPrefs.Save();
    }
}

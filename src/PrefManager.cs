using UnityEngine;

/// <summary>
/// Progress saved in PlayerPrefs: lives, level, checkpoint, and the player's body and flower.
/// </summary>
public static class PrefManager
{
    public const int StartLife = 3;

    public static int CurrentLife()
    {
        return PlayerPrefs.GetInt("CurrentLife", StartLife);
    }

    public static void SaveCurrentLife(int life)
    {
        PlayerPrefs.SetInt("CurrentLife", life);
    }

    public static int GetCurrentLevel()
    {
        return PlayerPrefs.GetInt("CurrentLevel", 1);
    }

    public static void SaveCurrentLevel(int level)
    {
        PlayerPrefs.SetInt("CurrentLevel", level);
    }

    public static void SaveCheckPoint(int checkPoint)
    {
        PlayerPrefs.SetInt("CheckPoint", checkPoint);
    }

    public static void SavePlayerState(Player player)
    {
        PlayerPrefs.SetInt("LargeBody", player.bodyState == BodyState.LARGE ? 1 : 0);
        PlayerPrefs.SetInt("FlowerBonus", player.IsFlowerBonus ? 1 : 0);
    }

    public static bool IsLargeBody()
    {
        return PlayerPrefs.GetInt("LargeBody", 0) == 1;
    }

    public static bool IsFlowerBonus()
    {
        return PlayerPrefs.GetInt("FlowerBonus", 0) == 1;
    }
}

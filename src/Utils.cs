using UnityEngine;

public static class Utils
{
    /// <summary>
    /// Pauses the game by stopping time.
    /// </summary>
    public static void ShowPause()
    {
        Time.timeScale = 0f;
    }
}

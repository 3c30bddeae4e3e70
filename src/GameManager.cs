using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Level flow: checkpoints, winning, and the reload after a death.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    /// <summary>
    /// Seconds the death hop plays before the next scene loads.
    /// </summary>
    public float deathDelay = 2f;

    private Player player;

    public Player Player
    {
        get
        {
            if (player == null)
            {
                player = FindObjectOfType<Player>();
            }

            return player;
        }
    }

    private void Awake()
    {
        Instance = this;
    }

    public void CheckPointArchive(int checkPoint)
    {
        PrefManager.SaveCheckPoint(checkPoint);
    }

    public void GameWin()
    {
        Player.IsWin = true;
        PrefManager.SavePlayerState(Player);
        PrefManager.SaveCurrentLevel(PrefManager.GetCurrentLevel() + 1);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void GameRestart()
    {
        Invoke("ReloadScene", deathDelay);
    }

    public void GameOver()
    {
        Invoke("LoadFirstScene", deathDelay);
    }

    private void ReloadScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    private void LoadFirstScene()
    {
        PrefManager.SaveCurrentLife(PrefManager.StartLife);
        PrefManager.SaveCurrentLevel(1);
        SceneManager.LoadScene(0);
    }
}

using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Does Unity's part: lays out the level, then plays it from standard input, one command a line:
/// "KeyCode frames" holds that key for that many frames (None waits); "mushroom", "flower" and
/// "star seconds" make the pickup's call on the player.
/// </summary>
public static class Program
{
    /// <summary>
    /// The spring clip runs at 12 frames a second: its frame 3 comes 15 game frames after it starts.
    /// </summary>
    private const int SpringFrame3 = 15;

    public static void Main()
    {
        EngineHost.buildScene = index => Level.Build();
        Level.Build();
        int frame = 0, springFrames = 0;
        tk2dSpriteAnimationClip springClip = null;
        string line;

        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }

            var player = GameManager.Instance.Player;
            if (words[0] == "mushroom")
            {
                player.OnGetMushroomBonus();
            }
            else if (words[0] == "flower")
            {
                player.OnGetFlowerBonus();
            }
            else if (words[0] == "star")
            {
                player.OnGetStarBonus(float.Parse(words[1], CultureInfo.InvariantCulture));
            }
            else
            {
                var key = Enum.Parse<KeyCode>(words[0]);
                for (int i = int.Parse(words[1]); i > 0; i--, frame++)
                {
                    EngineHost.Frame(key == KeyCode.None ? new KeyCode[0] : new[] { key });

                    var spring = UnityEngine.Object.FindObjectOfType<Spring>()?.GetComponent<tk2dSpriteAnimator>();
                    if (spring?.CurrentClip != springClip)
                    {
                        springClip = spring?.CurrentClip;
                        springFrames = 0;
                    }
                    if (springClip != null && ++springFrames == SpringFrame3)
                    {
                        spring.AnimationEventTriggered(spring, springClip, 3);
                    }
                }
            }

            player = GameManager.Instance.Player;
            Console.WriteLine($"frame {frame}: {player.CurrentPosition()} {player.State} {player.bodyState} {player.animator.CurrentClip?.name}");
        }
    }
}

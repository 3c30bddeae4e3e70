/*
 * Checks the rules the jobs depend on, using the same core level and frame-count waits as the job
 * tests. It covers movement direction, the order in which hits take things away, the floor and
 * reset of the life count, and triggers that must not fire from the wrong side, after being
 * passed, or twice.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, related cases together.
/// </summary>
public class RuleTests : SceneTest
{
    [Fact]
    public void LeftFromRestNeverMovesRight()
    {
        // Each frame of the left key from rest may only keep or lower x, never raise it, and 30
        // frames must carry the player past -0.1.
        float x = player.CurrentPosition().x;
        for (int i = 0; i < 30; i++)
        {
            EngineHost.Frame(KeyCode.LeftArrow);
            Assert.True(player.CurrentPosition().x <= x);
            x = player.CurrentPosition().x;
        }
        Assert.True(x < -0.1f);
    }

    [Fact]
    public void DamageTakesFlowerThenStarThenSizeThenLife()
    {
        player.OnGetStarBonus(10f);
        player.OnGetFlowerBonus();
        // With both star and flower, the first hit takes only the flower and the second hit takes
        // the star.
        player.OnDangerousCollide();
        Assert.True(player.IsStarBonus && !player.IsFlowerBonus);
        player.OnDangerousCollide();
        Assert.False(player.IsStarBonus);

        // A hit right after the mushroom pickup still leaves the body LARGE once the 65-frame
        // growth is over.
        player.OnGetMushroomBonus();
        player.OnDangerousCollide();
        EngineHost.Run(65);
        Assert.Equal(BodyState.LARGE, player.bodyState);

        // A hit on the large body shrinks it to SMALL without death, and the next hit kills.
        player.OnDangerousCollide();
        EngineHost.Run(65);
        Assert.Equal(BodyState.SMALL, player.bodyState);
        Assert.NotEqual("death_right", Clip(player));

        player.OnDangerousCollide();
        Assert.Equal("death_right", Clip(player));
    }

    [Fact]
    public void LivesStopAtZeroAndGameOverRestoresThem()
    {
        // Starting with zero lives on level 4, two deaths leave lives at 0 and play the death
        // sound once, so the second death does nothing.
        PrefManager.SaveCurrentLife(0);
        PrefManager.SaveCurrentLevel(4);
        player.Death();
        player.Death();
        Assert.Equal(0, PrefManager.CurrentLife());
        Assert.Equal(1, Count("08-you-re-dead"));

        // Game over reloads scene 0 with lives back at StartLife and the level back at 1.
        EngineHost.Run(125);
        Assert.Contains("load scene 0", Log);
        Assert.Equal(PrefManager.StartLife, PrefManager.CurrentLife());
        Assert.Equal(1, PrefManager.GetCurrentLevel());
    }

    [Fact]
    public void SpringDoesNothingFromBelow()
    {
        // The spring at y 0.8 sits above the player's head, and touching it from below plays no
        // clip and gives no force.
        var spring = Level.Item<Spring>(0, 0.8f, 0.5f, 0.4f, s => s.force = new Vector2(0, 2));
        EngineHost.Run(2);
        Assert.Null(Clip(spring));
        Assert.Equal(0, Count("jump_force"));
    }

    [Fact]
    public void ShooterStopsForGoodOncePassed()
    {
        // The player stands past the shooter at x 4 for 10 frames. Once moved back in front of it,
        // the shooter fires nothing for 250 frames.
        player.transform.position = new Vector3(6, 0.336f);
        Level.Item<ShooterAI>(4, 0.5f, 0.5f, 0.5f, s => s.shotLeftPos = Level.Anchor(s.gameObject, -0.5f, 0));
        EngineHost.Run(10);
        player.transform.position = new Vector3(0, 0.336f);
        EngineHost.Run(250);
        Assert.Null(Find<ShotItem>());
        Assert.NotEqual("death_right", Clip(player));
    }

    [Fact]
    public void FlagFiresOnceAndAPlainFlagWinsAfterHalfASecond()
    {
        Level.Item<WinFlag>(0, 0.5f, 0.2f, 1, f => f.checkPoint = 1);
        Level.Item<WinFlag>(-3, 0.5f, 0.2f, 1, f => { });
        EngineHost.Frame();
        // The checkpoint text is removed, and the player spends one frame on the plain flag at -3
        // before returning onto the checkpoint flag.
        PoolUtil.Despawn(Find<CoinNumber>().transform);
        player.transform.position = new Vector3(-3, 0.336f);
        EngineHost.Frame();
        player.transform.position = new Vector3(0, 0.336f);
        EngineHost.Run(25);
        // No new text means the checkpoint flag did not fire again. Nothing loads after 25 frames,
        // and after 10 more, scene 1 has loaded exactly once.
        Assert.Null(Find<CoinNumber>());
        Assert.DoesNotContain("load scene", Log);

        EngineHost.Run(10);
        Assert.Equal(1, Count("load scene 1"));
    }
}

/*
 * Drives the player through whole jobs, each test starting on the core level that the base class
 * builds. Results are checked through player fields, the animator's current clip and the printed
 * log. Time passes only through EngineHost.Frame and EngineHost.Run, which take a count of frames
 * and the keys held during them, so each frame count below is a wait measured in fixed steps.
 * Where a test calls a pickup or hit method directly, it starts the job as the game would, then
 * runs frames to watch the timed parts play out.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of shared/JOBS.md, started where Unity or a pickup would start it.
/// </summary>
public class JobTests : SceneTest
{
    [Fact]
    public void RunAndTurn()
    {
        // The speed after 5 held frames is kept so the later check can show that the run kept
        // speeding up, ending above 3.
        EngineHost.Run(5, KeyCode.RightArrow);
        float early = Velocity.x;
        EngineHost.Run(35, KeyCode.RightArrow);
        Assert.True(Velocity.x > early && Velocity.x > 3f);
        Assert.Equal(CharacterState.RUNNING, player.State);

        // One frame of the opposite key while running right plays the slide clip before any turn.
        EngineHost.Frame(KeyCode.LeftArrow);
        Assert.Equal("slide_right", Clip(player));
        EngineHost.Run(40, KeyCode.LeftArrow);
        // The turn shows in three places: the facing flag, a negative x speed and a mirrored x
        // scale. The clip stays run_right, so the mirror alone draws the run to the left.
        Assert.True(player.FaceLeft && Velocity.x < 0 && player.transform.localScale.x < 0);
        Assert.Equal("run_right", Clip(player));

        // With no keys held for 60 frames, the player coasts to a stop and goes back to idle.
        EngineHost.Run(60);
        Assert.Equal(CharacterState.IDLE, player.State);
        Assert.Equal(0f, Velocity.x, 3);
    }

    [Fact]
    public void Jump()
    {
        EngineHost.Frame(KeyCode.Space);
        Assert.Equal(CharacterState.JUMPING, player.State);
        // After one frame the vertical speed is the launch speed for jumpHeight under gravity,
        // sqrt(2 × jumpHeight × -gravity), with one step of gravity already added.
        Assert.Equal(Mathf.Sqrt(2f * player.jumpHeight * -player.gravity) + player.gravity * EngineHost.step, Velocity.y, 3);
        Assert.Contains("play once jump_small", Log);

        // The player lands first and then waits out the mushroom growth, so the next jump comes
        // from the large body and plays the big jump sound.
        EngineHost.Run(60);
        player.OnGetMushroomBonus();
        EngineHost.Run(65);
        EngineHost.Frame(KeyCode.Space);
        Assert.Contains("play once jump_big", Log);
    }

    [Fact]
    public void DropThroughOneWayPlatformButNotGround()
    {
        // The expected 1.536 is the platform top at 1.2 plus 0.336, the same offset the player has
        // when standing on the ground.
        player.transform.position = new Vector3(36, 1.2f + 0.336f);
        EngineHost.Run(20);
        Assert.Equal(1.536f, player.CurrentPosition().y, 3);

        // Holding down drops the player through the platform onto the ground, and the same key
        // there keeps y at 0.336.
        EngineHost.Run(60, KeyCode.DownArrow);
        Assert.Equal(0.336f, player.CurrentPosition().y, 3);
    }

    [Fact]
    public void FireOnlyWithFlowerAndAtMostEvery026Seconds()
    {
        // Without the flower, the fire key spawns nothing.
        EngineHost.Frame(KeyCode.A);
        Assert.Null(Find<FireBall>());

        player.OnGetFlowerBonus();
        // An empty frame comes between the pickup and the fire key.
        EngineHost.Frame();
        EngineHost.Frame(KeyCode.A);
        var ball = Find<FireBall>();
        Assert.True(ball.GetComponent<Rigidbody2D>().velocity.x > 0);

        // The ball is despawned at once so the next check can only see a new ball. Fired again two
        // frames later, the shot is refused as too soon.
        PoolUtil.Despawn(ball.transform);
        EngineHost.Frame();
        EngineHost.Frame(KeyCode.A);
        Assert.Null(Find<FireBall>());

        // After 20 frames firing is allowed again. Turning left first makes the ball fly left and
        // start on the player's left side.
        EngineHost.Run(20);
        EngineHost.Frame(KeyCode.LeftArrow);
        EngineHost.Frame(KeyCode.LeftArrow, KeyCode.A);
        ball = Find<FireBall>();
        Assert.True(ball.GetComponent<Rigidbody2D>().velocity.x < 0);
        Assert.True(ball.transform.position.x < player.CurrentPosition().x);
    }

    [Fact]
    public void EscapePauses()
    {
        // Escape pauses the game by setting the time scale to zero.
        EngineHost.Frame(KeyCode.Escape);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void MushroomGrowsInStepsThenLarge()
    {
        // Growth starts at once: the player is disabled and the sprite scale begins at 0.8.
        player.OnGetMushroomBonus();
        Assert.False(player.enabled);
        Assert.Equal(0.8f, player.GetComponent<tk2dSprite>().scale.x, 3);

        // After 45 frames the player is enabled again and the box already has the large size of
        // 0.48 by 0.96. The body state only turns LARGE 20 frames later.
        EngineHost.Run(45);
        var box = player.GetComponent<BoxCollider2D>();
        Assert.True(player.enabled && box.size.x == 0.48f && box.size.y == 0.96f);
        Assert.Equal(BodyState.SMALL, player.bodyState);

        EngineHost.Run(20);
        Assert.Equal(BodyState.LARGE, player.bodyState);
    }

    [Fact]
    public void FlowerShowsFireButtonAndBlinksHand()
    {
        var hud = Find<HudManager>();
        // The flower shows the fire button and a hand on the HUD at once.
        player.OnGetFlowerBonus();
        Assert.True(player.IsFlowerBonus && hud.fireButton.activeSelf && hud.hand.activeSelf);

        // The hand blinks: it is hidden after 20 frames, shown after 40, and hidden for good by
        // frame 140.
        EngineHost.Run(20);
        Assert.False(hud.hand.activeSelf);
        EngineHost.Run(20);
        Assert.True(hud.hand.activeSelf);
        EngineHost.Run(100);
        Assert.False(hud.hand.activeSelf);
    }

    [Fact]
    public void StarPlaysItsMusicThenEnds()
    {
        // A one-second star starts its looped music. After 65 frames the main music is back while
        // the star itself is still on.
        player.OnGetStarBonus(1f);
        Assert.True(player.IsStarBonus);
        Assert.Contains("play 17_hurry_starman looped", Log);

        EngineHost.Run(65);
        Assert.Contains("play music_main looped", Log);
        Assert.True(player.IsStarBonus);

        // When the star ends the mesh renderer is left on, so its blinking never leaves the player
        // hidden.
        EngineHost.Run(120);
        Assert.False(player.IsStarBonus);
        Assert.True(player.GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void HitTakesTheFlowerFirst()
    {
        player.OnGetFlowerBonus();
        // With the flower, a hit only takes the flower and hides the fire button; no death clip
        // plays.
        player.OnDangerousCollide();
        Assert.False(player.IsFlowerBonus);
        Assert.False(Find<HudManager>().fireButton.activeSelf);
        Assert.NotEqual("death_right", Clip(player));
    }

    [Fact]
    public void DeathCostsALifeAndRestarts()
    {
        // Death takes one life at once, plays the death clip and sound, and reports the death to
        // analytics for Level1.
        player.Death();
        Assert.Equal(2, PrefManager.CurrentLife());
        Assert.Equal("death_right", Clip(player));
        Assert.Contains("play once 08-you-re-dead", Log);
        Assert.Contains("Analytics: Level1 / Death", Log);

        // 125 frames later scene 0 reloads, and the life count stays at 2, so the reload does not
        // take another life.
        EngineHost.Run(125);
        Assert.Contains("load scene 0", Log);
        Assert.Equal(2, PrefManager.CurrentLife());
    }

    [Fact]
    public void NextSceneRestoresLargeBodyAndFlower()
    {
        // From here on, scene loads rebuild the core level, so winning makes a new player in a
        // fresh scene.
        EngineHost.buildScene = index => Level.Core();
        player.OnGetFlowerBonus();
        // Firing once and then waiting out the mushroom growth gives a large player with the
        // flower to carry over.
        EngineHost.Frame(KeyCode.A);
        player.OnGetMushroomBonus();
        EngineHost.Run(130);
        GameManager.Instance.GameWin();
        EngineHost.Run(30);

        // The new player is a different object but starts large, with the tall box, the fire
        // button shown and the ability to fire.
        var next = GameManager.Instance.Player;
        Assert.NotSame(player, next);
        Assert.Equal(BodyState.LARGE, next.bodyState);
        Assert.Equal(0.96f, next.GetComponent<BoxCollider2D>().size.y);
        Assert.True(Find<HudManager>().fireButton.activeSelf);

        EngineHost.Frame(KeyCode.A);
        Assert.NotNull(Find<FireBall>());
    }

    [Fact]
    public void ForcedMoves()
    {
        // ForceMoving holds the x speed near the given 2 without any keys, and after ReleaseMoving
        // it falls back to 0.
        player.ForceMoving(new Vector2(2, 0));
        EngineHost.Run(30);
        Assert.Equal(2f, Velocity.x, 1);
        player.ReleaseMoving();
        EngineHost.Run(30);
        Assert.Equal(0f, Velocity.x, 1);

        // ForceJump with a y of 2 gives a vertical speed of 10 before one step of gravity, and its
        // x of 0.5 gives an x speed above 3.
        player.ForceJump(new Vector2(0.5f, 2));
        EngineHost.Frame();
        Assert.Equal(10f + player.gravity * EngineHost.step, Velocity.y, 3);
        Assert.True(Velocity.x > 3f);

        // After 120 frames of running right, ForceStopOnMoveOutPipe brings the x speed below 3
        // within one frame.
        EngineHost.Run(120, KeyCode.RightArrow);
        player.ForceStopOnMoveOutPipe();
        EngineHost.Frame();
        Assert.True(Velocity.x < 3f);
    }

    [Fact]
    public void SpringLaunchesOnContactAndAtFrame3()
    {
        // The spring overlaps the standing player, so contact alone plays its clip, launches the
        // player upward faster than 5 and logs one jump_force.
        var spring = Level.Item<Spring>(0.3f, 0.2f, 0.5f, 0.4f, s => s.force = new Vector2(0, 2));
        EngineHost.Run(2);
        Assert.Equal("spring", Clip(spring));
        Assert.True(Velocity.y > 5f);
        Assert.Equal(1, Count("jump_force"));

        var animator = spring.GetComponent<tk2dSpriteAnimator>();
        // Invoking the animator's event delegate stands for the host playing a frame event: frame
        // 2 does nothing, while frame 3 launches the player again.
        animator.AnimationEventTriggered(animator, animator.CurrentClip, 2);
        Assert.Equal(1, Count("jump_force"));
        animator.AnimationEventTriggered(animator, animator.CurrentClip, 3);
        Assert.Equal(2, Count("jump_force"));
    }

    [Fact]
    public void SpikeRisesWaitsLowersForeverAndHits()
    {
        player.OnGetFlowerBonus();
        // The spike starts half buried at -0.18 with a half-second delay. After 30 frames it has
        // not moved and the player keeps the flower.
        var spike = Level.Item<Spike>(0, -0.18f, 0.5f, 0.36f, s => s.startDelay = 0.5f);
        EngineHost.Run(30);
        Assert.Equal(-0.18f, spike.transform.position.y, 2);
        Assert.True(player.IsFlowerBonus);

        // The spike then rises to 0.18, hitting the player and taking the flower. It waits, lowers
        // back to -0.18 and starts rising again.
        EngineHost.Run(90);
        Assert.Equal(0.18f, spike.transform.position.y, 2);
        Assert.False(player.IsFlowerBonus);
        EngineHost.Run(120);
        Assert.Equal(-0.18f, spike.transform.position.y, 2);
        EngineHost.Run(60);
        Assert.True(spike.transform.position.y > -0.1f);
    }

    [Fact]
    public void WheelFallsWhenActivatedAndHits()
    {
        player.OnGetFlowerBonus();
        // The wheel starts 2 units up with a kinematic body.
        var wheel = Level.Item<Wheel>(1.5f, 2, 0.6f, 0.6f, w => w.gameObject.AddComponent<Rigidbody2D>().isKinematic = true, false);
        // Once activated, the body becomes dynamic and the wheel falls to rest at y 0.3, half its
        // 0.6 height, without reaching the player.
        EngineHost.Run(60);
        Assert.False(wheel.GetComponent<Rigidbody2D>().isKinematic);
        Assert.Equal(0.3f, wheel.transform.position.y, 2);
        Assert.True(player.IsFlowerBonus);

        // Running right into the resting wheel takes the flower.
        EngineHost.Run(40, KeyCode.RightArrow);
        Assert.False(player.IsFlowerBonus);
    }

    [Fact]
    public void WheelBallBouncesLeftHitsAndDiesAtBoundary()
    {
        player.OnGetFlowerBonus();
        var ball = Level.Item<WheelBall>(3, 1, 0.4f, 0.4f, b => b.gameObject.AddComponent<Rigidbody2D>().isKinematic = true);
        var lost = Level.Item<WheelBall>(-4, 2, 0.4f, 0.4f, b => b.gameObject.AddComponent<Rigidbody2D>().isKinematic = true);
        // A box tagged Boundary sits just under the second ball at x -4.
        Level.Box("Boundary", -4, 1.2f, 1, 0.2f, "Boundary", true);
        EngineHost.Run(30);
        // The first ball moves left toward the player. The second touches the boundary and is
        // destroyed, which Unity's overloaded null comparison reports as null.
        Assert.True(ball.GetComponent<Rigidbody2D>().velocity.x < 0);
        Assert.True(lost == null);

        EngineHost.Run(60);
        Assert.False(player.IsFlowerBonus);
    }

    [Fact]
    public void ShooterFiresLeftFromItsAnchor()
    {
        // The shot anchor sits 0.5 left of the shooter at x 4, so the shot appears near x 3.5 and
        // flies left.
        Level.Item<ShooterAI>(4, 0.5f, 0.5f, 0.5f, s => s.shotLeftPos = Level.Anchor(s.gameObject, -0.5f, 0));
        EngineHost.Run(10);
        var shot = Find<ShotItem>();
        Assert.True(shot.GetComponent<Rigidbody2D>().velocity.x < 0);
        Assert.InRange(shot.transform.position.x, 3.3f, 3.5f);
    }

    [Fact]
    public void ShotKillsOutrightThenReturnsToThePool()
    {
        // The player has a 10-second death delay and a 10-second star, yet the shot fired at the
        // player still kills.
        GameManager.Instance.deathDelay = 10f;
        player.OnGetStarBonus(10f);
        PoolUtil.Spawn<ShotItem>("ShotItem", new Vector3(2, 0.5f)).Shoot(true);
        // A second shot fired at y 4 misses and stays active until, 145 frames later, it has gone
        // back to the pool.
        var away = PoolUtil.Spawn<ShotItem>("ShotItem", new Vector3(2, 4));
        away.Shoot(false);
        EngineHost.Run(40);
        Assert.Equal("death_right", Clip(player));
        Assert.True(away.gameObject.activeSelf);

        EngineHost.Run(145);
        Assert.False(away.gameObject.activeSelf);
    }

    [Fact]
    public void RotatingItemTurnsFromWhereItStoodAndFollowsItsPath()
    {
        var item = Level.Item<RotatingItem>(2, 2, 1, 0.2f, r =>
        {
            r.speed = 2;
            // The item starts at 10 degrees, and at speed 2 the angle reads -10 after 11 frames.
            r.transform.localRotation = new Quaternion { eulerAngles = new Vector3(0, 0, 10) };
            var mover = r.gameObject.AddComponent<MoveController>();
            mover.moveByPath = true;
            // The mover carries the item along its path from y 2 toward y 3, and 60 frames later
            // it sits between 2.8 and 2.9.
            mover.path = new[] { new Vector3(2, 2), new Vector3(2, 3) };
        });
        EngineHost.Run(11);
        Assert.Equal(-10f, item.transform.localRotation.eulerAngles.z, 3);

        EngineHost.Run(60);
        Assert.InRange(item.transform.position.y, 2.8f, 2.9f);
    }

    [Fact]
    public void CheckpointFlagRecordsShowsAndWinsAfter15Seconds()
    {
        // A checkpoint flag on the player: a single frame records checkpoint 1 and shows the text.
        Level.Item<WinFlag>(0, 0.5f, 0.2f, 1, f => f.checkPoint = 1);
        EngineHost.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("CheckPoint"));
        Assert.Equal("New Checkpoint", Find<CoinNumber>().GetComponent<TextMesh>().text);

        // No scene loads after 86 frames, but scene 1 loads by frame 96 and the current level
        // moves to 2.
        EngineHost.Run(85);
        Assert.DoesNotContain("load scene", Log);
        EngineHost.Run(10);
        Assert.Contains("load scene 1", Log);
        Assert.Equal(2, PrefManager.GetCurrentLevel());
    }
}

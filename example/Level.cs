using System;
using Prime31;
using UnityEngine;

/// <summary>
/// Lays out the level as its scene file would: managers, ground, the player, the level objects
/// along the way, and the prefabs that the pools instantiate.
/// </summary>
public static class Level
{
    public static void Build()
    {
        Core();
        Item<Spring>(4, 0.2f, 0.5f, 0.4f, s => s.force = new Vector2(0.1f, 1.5f));
        Item<Spike>(8, -0.18f, 0.5f, 0.36f, s => s.startDelay = 0.5f);
        Item<Wheel>(12, 2, 0.6f, 0.6f, w => w.gameObject.AddComponent<Rigidbody2D>().isKinematic = true, false);
        Item<WheelBall>(16, 1, 0.4f, 0.4f, w => w.gameObject.AddComponent<Rigidbody2D>().isKinematic = true);
        Item<ShooterAI>(24, 0.5f, 0.5f, 0.5f, s => s.shotLeftPos = Anchor(s.gameObject, -0.5f, 0));
        Item<RotatingItem>(30, 2, 1, 0.2f, r =>
        {
            r.speed = 2;
            var mover = r.gameObject.AddComponent<MoveController>();
            mover.moveByPath = true;
            mover.path = new[] { new Vector3(30, 2), new Vector3(30, 3) };
        });
        Item<WinFlag>(42, 0.5f, 0.2f, 1, f => f.checkPoint = 1);
        Item<WinFlag>(48, 1.5f, 0.2f, 3, f => { });
    }

    /// <summary>
    /// Managers, ground, a one-way platform, the boundary below, the prefabs, and the player at x 0.
    /// </summary>
    public static Player Core()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        new GameObject("SoundManager").AddComponent<SoundManager>();
        var hud = new GameObject("HudManager").AddComponent<HudManager>();
        hud.fireButton = new GameObject("FireButton");
        hud.fireButton.SetActive(false);
        hud.hand = new GameObject("Hand");
        hud.hand.SetActive(false);

        Box("Ground", 20, -0.5f, 60, 1, "Background");
        Box("Platform", 36, 1.1f, 4, 0.2f, "OneWayPlatform");
        Box("Boundary", 20, -6, 100, 1, "Boundary", true);

        Prefab<ShotItem>(0.3f).speed = 3;
        Prefab<FireBall>(0.2f);
        Prefab<CoinNumber>(0).gameObject.AddComponent<TextMesh>();

        var body = Box("Player", 0, 0.336f, 0.336f, 0.672f, "Player", true);
        body.SetActive(false);
        body.AddComponent<tk2dSprite>();
        body.AddComponent<tk2dSpriteAnimator>();
        body.AddComponent<MeshRenderer>();
        body.AddComponent<Rigidbody2D>().gravityScale = 0;
        body.AddComponent<CharacterController2D>();
        body.AddComponent<Scaler>().heigh = 0.672f;
        body.AddComponent<PipeMovement>();
        var player = body.AddComponent<Player>();
        player.fireBallPosRight = Anchor(body, 0.3f, 0);
        player.fireBallPosJumpRight = Anchor(body, 0.3f, 0.2f);
        player.fireBallPosLeft = Anchor(body, -0.3f, 0);
        player.fireBallPosJumpLeft = Anchor(body, -0.3f, 0.2f);
        var view = Anchor(body, 0, 2).gameObject;
        view.tag = "MainCamera";
        view.AddComponent<Camera>().orthographicSize = 3.2f;
        body.SetActive(true);
        return player;
    }

    public static GameObject Box(string name, float x, float y, float width, float height, string tag = "Untagged", bool trigger = false)
    {
        var box = new GameObject(name) { tag = tag };
        box.transform.position = new Vector3(x, y);
        var collider = box.AddComponent<BoxCollider2D>();
        collider.size = new Vector2(width, height);
        collider.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// A level object with a renderer and an animator; setup fills its fields before it wakes.
    /// </summary>
    public static T Item<T>(float x, float y, float width, float height, Action<T> setup, bool trigger = true) where T : Component, new()
    {
        var item = Box(typeof(T).Name, x, y, width, height, "Untagged", trigger);
        item.SetActive(false);
        item.AddComponent<MeshRenderer>();
        item.AddComponent<tk2dSpriteAnimator>();
        var behaviour = item.AddComponent<T>();
        setup(behaviour);
        item.SetActive(true);
        return behaviour;
    }

    private static T Prefab<T>(float size) where T : Component, new()
    {
        var prefab = Box(typeof(T).Name, 0, 0, size, size, "Untagged", true);
        prefab.SetActive(false);
        prefab.AddComponent<Rigidbody2D>().gravityScale = 0;
        EngineHost.AddPrefab(prefab);
        return prefab.AddComponent<T>();
    }

    public static Transform Anchor(GameObject parent, float x, float y)
    {
        var anchor = new GameObject("Anchor").transform;
        anchor.parent = parent.transform;
        anchor.localPosition = new Vector3(x, y);
        return anchor;
    }
}

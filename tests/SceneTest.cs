using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The stand-in engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene and fresh prefs, with the example's core level: managers,
/// ground, a one-way platform at x 36 and the player standing at x 0. The log is what the
/// stand-ins print (sounds, analytics, scene loads).
/// </summary>
public abstract class SceneTest
{
    private readonly StringWriter log = new StringWriter();
    protected readonly Player player;

    protected SceneTest()
    {
        EngineHost.Reset();
        Console.SetOut(log);
        player = Level.Core();
        EngineHost.Run(2);
    }

    protected string Log => log.ToString();

    protected int Count(string text) => Regex.Matches(Log, Regex.Escape(text)).Count;

    protected static string Clip(Component c) => c.GetComponent<tk2dSpriteAnimator>().CurrentClip?.name;

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    protected Vector3 Velocity => player.Controller.velocity;
}

// Stand-in for 2D Toolkit (tk2d), a renderer: draws nothing. The animator keeps the clip last played,
// for a host to read; a host plays a clip's frame event by invoking AnimationEventTriggered.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Vector3 scale = new Vector3(1, 1, 1);
}

public class tk2dSpriteAnimationClip
{
    public string name;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

    public tk2dSpriteAnimationClip CurrentClip { get; private set; }

    /// <summary>Playing the clip that already plays goes on with it.</summary>
    public void Play(string name)
    {
        if (CurrentClip == null || CurrentClip.name != name)
        {
            CurrentClip = new tk2dSpriteAnimationClip { name = name };
        }
    }

    public void Pause() { }
    public void Resume() { }
}

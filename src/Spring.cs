/*
 * When the player touches it from anywhere but below, it plays its clip and launches the player
 * with force. The clip's frame-3 event calls ForceJump again with the same force.
 */
using UnityEngine;

public class Spring : ObjectBase
{
    public Vector2 force;

    void Start()
    {
        animator.AnimationEventTriggered = HandleAnimationEvent;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player") && !CollideFromBelow())
        {
            animator.Play("spring");
            Player player = GameManager.Instance.Player;
            player.ForceJump(force);
        }
    }

    public void OnSpringFinish()
    {
        Player player = GameManager.Instance.Player;
        player.ForceJump(force);
    }

    void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
        if (frameNo == 3)
        {
            OnSpringFinish();
        }
    }
}

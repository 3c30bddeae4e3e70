/*
 * After startDelay, moves up and down by height forever. Contact with the player counts as a
 * dangerous hit.
 */
using DG.Tweening;
using UnityEngine;

public class Spike : ObjectBase
{
    public float startDelay = 0;
	public float delay = 1f;

    /// <summary>
    /// Each move takes 1 s and is followed by a pause of delay. A full up-and-down cycle is 2 * (1
    /// + delay), which is 4 s at the default values.
    /// </summary>
    private float height = 0.36f;

    /// <summary>
    /// Moves up by height over 1 s, waits delay, then lowers; FireUp and FireDown call each other
    /// forever.
    /// </summary>
    private void FireUp()
    {
        DOTween.Sequence().Append(myTransform.DOMoveY(myTransform.position.y + height, 1f).SetEase(Ease.Linear)).AppendInterval(delay).AppendCallback(delegate
        {
            FireDown();
        });
    }


    private void FireDown()
    {
        DOTween.Sequence().Append(myTransform.DOMoveY(myTransform.position.y - height, 1f).SetEase(Ease.Linear)).AppendInterval(delay).AppendCallback(delegate
        {
            FireUp();
        });
    }

    /// <summary>
    /// startDelay lets several spikes run out of phase.
    /// </summary>
    public override void DoActiveAction()
    {
        DOTween.Sequence().AppendInterval(startDelay).AppendCallback(delegate
        {
            FireUp();
        });
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            GameManager.Instance.Player.OnDangerousCollide();
        }
    }
}

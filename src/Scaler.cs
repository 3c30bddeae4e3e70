/*
 * Provides the player's visual effects: a blink that toggles the MeshRenderer and a grow or shrink
 * that steps the sprite through scale ratios. Blink runs one DOTween sequence with id 11, so
 * StopBlink or any Kill(11) ends it. Each resize step keeps the bottom edge in place by shifting
 * the position by half the height change, then reports the new scale to Player. The final step of
 * each resize sets the box collider to match the size.
 */
using DG.Tweening;
using Prime31;
using UnityEngine;

public class Scaler : MonoBehaviour {
    private Transform myTransform;
    private tk2dSprite sprite;

    public float CurrentHeight
    {
        get
        {
            return currentHeight;
        }
    }

    public float CurrentWidth
    {
        get
        {
            return GetComponent<BoxCollider2D>().size.x;
        }
    }

    public float heigh = 0;

    private bool activeState = false;
    private MeshRenderer mesh;
    private BoxCollider2D boxCollider2D;
    private float currentHeight;
    private float currentWidth;

    private Player player;

    private void Awake()
    {
        myTransform = transform;
        sprite = GetComponent<tk2dSprite>();
        mesh = GetComponent<MeshRenderer>();
        boxCollider2D = GetComponent<BoxCollider2D>();
        player = GetComponent<Player>();

        // heigh is the height at ratio 0.7, the small size, since the height formula returns heigh
        // exactly at 0.7.
        currentHeight = this.heigh;
    }

    /// <summary>
    /// Toggles visibility every 0.03 s for at most 1000 loops (about 30 s), or until killed by id.
    /// Completion leaves the mesh visible, and an inactive object kills its own blink.
    /// </summary>
    public void Blink()
    {
        DOTween.Sequence().AppendInterval(0.03f).AppendCallback(() =>
        {
            if (!gameObject.activeSelf)
            {
                DOTween.Kill(11);
                return;
            }

            activeState = !activeState;
            mesh.enabled = activeState;
        }).SetLoops(1000).SetId(11).OnComplete(() =>
        {
            if (!gameObject.activeSelf)
            {
                DOTween.Kill(11);
                return;
            }

            activeState = true;
            mesh.enabled = true;
        });
    }

    public void StopBlink()
    {
        DOTween.Kill(11);
        mesh.enabled = true;
    }

    /// <summary>
    /// Height is heigh * ratio / 0.7. With heigh 0.7, going to ratio 1 gives 1.0, so y moves by
    /// -0.35 + 0.5 = +0.15 and the feet stay put. The two-argument Vector3 sets z to 0.
    /// </summary>
    private void ResetScaleAndPosition(bool isLeft, float ratio, bool isGrowUp)
    {
        float newHeight = 0;

        if (isGrowUp)
        {
            newHeight = heigh * ratio / 0.7f;
        }
        else
        {
            newHeight = heigh * ratio / 0.7f;
        }

        myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y - currentHeight * 0.5f + newHeight * 0.5f);
        currentHeight = newHeight;
        sprite.scale = new Vector3(Mathf.Abs(ratio), Mathf.Abs(ratio), Mathf.Abs(ratio));
        player.SetSpriteScale(sprite.scale);
    }

    /// <summary>
    /// Player is disabled for the whole resize. Steps 0.8, 0.9 and 1.0 run at 0, duration/2 and
    /// duration. The final collider 0.48×0.96 is the small box 0.336×0.672 scaled by 1/0.7.
    /// </summary>
    public void GrowUp(bool isLeft, float duration, float targetScale)
    {
        player.enabled = false;

        ResetScaleAndPosition(isLeft, 0.8f, true);
        DOTween.Sequence().AppendInterval(duration *0.5f).AppendCallback(() =>
        {
            ResetScaleAndPosition(isLeft,0.9f, true);
        }).AppendInterval(duration * 0.5f).AppendCallback(() =>
        {
            ResetScaleAndPosition(isLeft, 1f, true);
        }).AppendCallback(() =>
        {
            boxCollider2D.size = new Vector2(0.48f, 0.96f);
            player.enabled = true;
            GetComponent<CharacterController2D>().skinWidth = 0.01f;
        });
    }

    /// <summary>
    /// Steps 0.9, 0.8 and 0.7 at the same times as GrowUp, ending with the small collider; Player
    /// stays enabled throughout.
    /// </summary>
    public void GrowDown(bool isLeft, float duration)
    {
        ResetScaleAndPosition(isLeft, 0.9f, false);
        DOTween.Sequence().AppendInterval(duration * 0.5f).AppendCallback(() =>
        {
            ResetScaleAndPosition(isLeft, 0.8f, false);
        }).AppendInterval(duration * 0.5f).AppendCallback(delegate
        {
            ResetScaleAndPosition(isLeft, 0.7f, false);
        }).AppendCallback(() =>
        {
            boxCollider2D.size = new Vector2(0.336f, 0.672f);
            GetComponent<CharacterController2D>().skinWidth = 0.01f;
        });

    }
}

using UnityEngine;

/// <summary>
/// Base of the level objects: each activates once, when it first becomes visible.
/// </summary>
public class ObjectBase : MonoBehaviour
{
    public bool isActive;

    protected Transform myTransform;
    protected tk2dSpriteAnimator animator;

    protected virtual void Awake()
    {
        myTransform = transform;
        animator = GetComponent<tk2dSpriteAnimator>();
    }

    private void OnBecameVisible()
    {
        if (!isActive)
        {
            isActive = true;
            DoActiveAction();
        }
    }

    public virtual void DoActiveAction()
    {
    }

    /// <summary>
    /// True when the player's centre is below this object's.
    /// </summary>
    protected bool CollideFromBelow()
    {
        return GameManager.Instance.Player.CurrentPosition().y < myTransform.position.y;
    }
}

/*
 * Starts falling once activated. Hitting ground or a platform sets a fixed (-4, 3) velocity, which
 * makes it bounce left. It hurts the player and is destroyed at a boundary.
 */
using UnityEngine;

public class WheelBall : ObjectBase
{
    private bool forceAdded = false;

    public override void DoActiveAction()
    {
        GetComponent<Rigidbody2D>().isKinematic = false;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            GameManager.Instance.Player.OnDangerousCollide();
        }
        else if (col.CompareTag("Background") || col.CompareTag("OneWayPlatform"))
        {
            if (!forceAdded)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(-4, 3);
            }
        }
        else if (col.CompareTag("Boundary"))
        {
            Object.Destroy(gameObject);
        }
    }
}

/*
 * Stays kinematic until activated, then falls under physics; touching the player is a dangerous
 * hit.
 */
using UnityEngine;

public class Wheel : ObjectBase
{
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
    }
}

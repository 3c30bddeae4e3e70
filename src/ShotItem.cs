/*
 * Flies horizontally at speed, kills the player on contact, and returns itself to the pool 3 s
 * after each Shoot.
 */
using UnityEngine;

public class ShotItem : MonoBehaviour {
    public float speed;

    private Transform myTransform;

    private void Awake()
    {
        myTransform = transform;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            GameManager.Instance.Player.Death();
        }
    }

    /// <summary>
    /// localScale.x = 1 faces the sprite left, and -1 mirrors it to face right.
    /// </summary>
    public void Shoot(bool moveToLeft)
    {
        if (moveToLeft)
        {
            myTransform.localScale = new Vector3(1, 1, 1);
            GetComponent<Rigidbody2D>().velocity = new Vector3(-speed, 0, 0);
        }
        else
        {
            myTransform.localScale = new Vector3(-1, 1, 1);
            GetComponent<Rigidbody2D>().velocity = new Vector3(speed, 0, 0);
        }

        Invoke("OnAutoRelease", 3f);
    }

    private void OnAutoRelease()
    {
        PoolUtil.Despawn(myTransform);
    }
}

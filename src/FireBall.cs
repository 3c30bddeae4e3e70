using UnityEngine;

public class FireBall : MonoBehaviour
{
    public float speed = 8f;

    public void Shoot(bool moveToLeft)
    {
        GetComponent<Rigidbody2D>().velocity = new Vector2(moveToLeft ? -speed : speed, 0);

        // Returns to the pool after 2 s whether or not it hit anything.
        Invoke("OnAutoRelease", 2f);
    }

    private void OnAutoRelease()
    {
        PoolUtil.Despawn(transform);
    }
}

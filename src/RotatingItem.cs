using UnityEngine;

/// <summary>
/// Item that keeps rotating at a constant speed; zero speed leaves it still.
/// </summary>
public class RotatingItem : BaseEnemy
{
    public float speed = 0;
    private Vector3 rotation;
    public bool repeat = true;
    Quaternion quaternion = new Quaternion ();

    /// <summary>
    /// Captures the current angle once so rotation continues from where the item stands.
    /// </summary>
    public override void DoActiveAction()
    {
        rotation = myTransform.localRotation.eulerAngles;

        if (moveController.moveByPath)
        {
            moveController.StartMovingByPath();
        }       
    }

    void Update()
    {
        if (isActive)
        {
            // Subtracts speed per frame, not per second, so the turn rate depends on frame rate;
            // zero speed leaves it still.
            rotation.z = rotation.z - speed;
            quaternion.eulerAngles = rotation;
            myTransform.localRotation = quaternion;
        }
    }
}

/*
 * Once activated, fires a leftward ShotItem every shootDuration seconds while the player is left
 * of this object. The first check that finds the player at or past it cancels the repeat for good.
 */
using UnityEngine;

public class ShooterAI : ObjectBase {
    public float startDelay = 0.1f;
    public float shootDuration = 3f;

    public Transform shotLeftPos;

	public override void DoActiveAction()
    {
        InvokeRepeating("CheckToShoot", startDelay, shootDuration);
    }

    public void CheckToShoot() 
    {
        if (GameManager.Instance.Player.CurrentPosition().x < myTransform.position.x)
        {
            ShotItem shotItem = PoolUtil.Spawn<ShotItem>("ShotItem", shotLeftPos.position);
            shotItem.Shoot(true);
        }
        else
        {
            CancelInvoke("CheckToShoot");
        }
    }

}

using UnityEngine;

public class BaseEnemy : ObjectBase
{
    protected MoveController moveController;

    protected override void Awake()
    {
        base.Awake();
        moveController = GetComponent<MoveController>();
    }
}

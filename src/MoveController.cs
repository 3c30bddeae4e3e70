using UnityEngine;

/// <summary>
/// Once started, moves its object through the points of path in turn at speed, over and over.
/// </summary>
public class MoveController : MonoBehaviour
{
    public bool moveByPath;
    public float speed = 1f;
    public Vector3[] path;

    private bool isMoving;
    private int target;

    public void StartMovingByPath()
    {
        isMoving = true;
    }

    private void Update()
    {
        if (isMoving)
        {
            transform.position = Vector3.MoveTowards(transform.position, path[target], speed * Time.deltaTime);

            if (Vector3.Distance(transform.position, path[target]) < 0.001f)
            {
                target = (target + 1) % path.Length;
            }
        }
    }
}

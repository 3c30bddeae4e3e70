using UnityEngine;

public class PipeMovement : MonoBehaviour
{
}

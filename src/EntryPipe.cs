using UnityEngine;

public class EntryPipe : MonoBehaviour
{
}

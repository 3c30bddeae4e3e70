using DG.Tweening;
using UnityEngine;

/// <summary>
/// Floating text: rises a little, then goes back to the pool.
/// </summary>
public class CoinNumber : MonoBehaviour
{
    public void SpinUp(string text)
    {
        GetComponent<TextMesh>().text = text;
        transform.DOMoveY(transform.position.y + 0.5f, 0.8f).OnComplete(() =>
        {
            PoolUtil.Despawn(transform);
        });
    }
}

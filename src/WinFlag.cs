/*
 * On player contact the collider is disabled so this runs once. A positive checkPoint is recorded
 * with a popup, and the delay grows from 0.5 to 1.5 s before GameWin.
 */
using DG.Tweening;
using UnityEngine;

public class WinFlag : MonoBehaviour
{
    public int checkPoint;

    public void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            GetComponent<Collider2D>().enabled = false;
            float time = 0.5f;

            if (checkPoint > 0)
            {
                GameManager.Instance.CheckPointArchive(checkPoint);
                PoolUtil.Spawn<CoinNumber>("CoinNumber", transform.position).SpinUp("New Checkpoint");
                time = 1.5f;
            }
            
            DOTween.Sequence().AppendInterval(time).AppendCallback(delegate {
                GameManager.Instance.GameWin();
            });

        }
    }
}

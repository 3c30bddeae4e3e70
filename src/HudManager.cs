using DG.Tweening;
using UnityEngine;

public class HudManager : MonoBehaviour
{
    public GameObject fireButton;
    public GameObject hand;

    public void ShowFireButton()
    {
        fireButton.SetActive(true);
    }

    public void HideFireButton()
    {
        fireButton.SetActive(false);
    }

    /// <summary>
    /// Toggles the hint hand every 0.3 s six times, then hides it.
    /// </summary>
    public void BlinkHand()
    {
        hand.SetActive(true);
        DOTween.Sequence().AppendInterval(0.3f).AppendCallback(() =>
        {
            hand.SetActive(!hand.activeSelf);
        }).SetLoops(6).OnComplete(() =>
        {
            hand.SetActive(false);
        });
    }
}

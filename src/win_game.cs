using UnityEngine;

public class win_game : MonoBehaviour
{
    public cp cp;

    void Start()
    {
        GetComponent<Canvas>().enabled = false;
    }

    public void Show(bool force)
    {
        GetComponent<Canvas>().enabled = true;
        abmob_manager.Instance.HideBunner();
        // The promo popup comes first; the interstitial is tried only when the popup is refused.
        if (!cp.Show(() => Debug.Log("promo popup closed"), force))
        {
            abmob_manager.Instance.ShowInter();
        }
    }
}

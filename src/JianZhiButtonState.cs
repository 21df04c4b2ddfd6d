/*
 * Shows the hand hint and plays its Animation when ClickShowHand is called, then hides it three
 * seconds later.
 */
using UnityEngine;

public class JianZhiButtonState : MonoBehaviour
{
    bool isShow = true;
    public GameObject hand;

    public static JianZhiButtonState Instance { get; set; }
    private void Awake()
    {
        Instance = this;
    }

    public void ClickShowHand()
    {
        // Cancelling the pending hide first makes repeated calls restart the three-second timer.
        CancelInvoke("HideHand");

        ShowHand();

        Invoke("HideHand", 3);
    }

    private void ShowHand()
    {
        hand.SetActive(true);
        hand.GetComponent<Animation>().Play();
    }

    private void HideHand()
    {
        hand.SetActive(false);
    }
}

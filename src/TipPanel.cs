/*
 * Shows short tips over the game: a message (mTextTip) or the "+N" of a tap (mTextClickTip). Each
 * shows the newest tip of its kind and hides two seconds after the last one.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipPanel : UIBase
{
    public static TipPanel Instance { get; set; }

    private readonly string mTextTip = "mTextTip";
    private readonly string mTextClickTip = "mTextClickTip";

    private void Awake()
    {
        Instance = this;
        BindUI();
    }

    public void ShowUITip(string tip, TipType tipType = TipType.MessageTip)
    {
        bool isClick = tipType == TipType.ClickAddMuscleTip;
        Text text = _Get<Text>(isClick ? mTextClickTip : mTextTip);
        text.text = tip;
        text.gameObject.SetActive(true);
        string hide = isClick ? "HideClickTip" : "HideMessageTip";
        CancelInvoke(hide);
        Invoke(hide, 2f);
    }

    private void HideMessageTip()
    {
        _Get<Text>(mTextTip).gameObject.SetActive(false);
    }

    private void HideClickTip()
    {
        _Get<Text>(mTextClickTip).gameObject.SetActive(false);
    }
}

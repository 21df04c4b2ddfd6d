/*
 * Shows a modal prompt with a tip text and stores optional confirm and cancel callbacks; either
 * button hides the panel first and then invokes the matching callback if one was given.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ConfirmPanel : UIBase
{
    private System.Action confirmAction;
    private System.Action cancelAction;
    public static ConfirmPanel Instance { get; set; }

    private readonly string mGOMask = "mGOMask";
    private readonly string mGOContent = "mGOContent";
    private readonly string mTextInfo = "mTextInfo";

    private void Awake()
    {
        Instance = this;
        BindUI();
    }

    public void ShowUI(string tip,System.Action confirm = null,System.Action cancel = null)
    {
        ShowUI(true);
        _Get<Text>(mTextInfo).text = tip;
        // Every call overwrites both callbacks, so a second ShowUI before a click replaces the
        // earlier handlers; null means that button only closes the panel.
        confirmAction = confirm;
        cancelAction = cancel;
    }

    private void OnClickCancel()
    {
        HideUI();
        if (cancelAction != null)
        {
            cancelAction.Invoke();
        }
    }

    private void OnClickConfirm()
    {
        HideUI();
        if (confirmAction != null)
        {
            confirmAction.Invoke();
        }
    }
}

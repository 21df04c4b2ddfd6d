/*
 * Shows a confirmation popup with a name, tip and optional sprite, and spins one image every
 * frame. On confirm it hides itself, then runs the callback passed to the longer ShowUI.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using Spine;

public class SuccessfulPanel : UIBase
{
    public static SuccessfulPanel Instance { get; set; }

    public float speed;
    public Sprite healthSprite;
    public Sprite moneySprite;
    public Sprite starSprite;
    System.Action closeAction;

    readonly string mGOMask="mGOMask";
    readonly string mGOContent = "mGOContent";
    readonly string mImgRotate = "mImgRotate";
    readonly string mImgInfo = "mImgInfo";
    readonly string mTextName = "mTextName";
    readonly string mTextTip = "mTextTip";
    public readonly string mBtnConfirm = "mBtnConfirm";

    private void Awake()
    {
        BindUI();
        Instance = this;
    }
    /// <summary>
    /// A null sprite keeps the image's current sprite, and a null close leaves no callback.
    /// </summary>
    public void ShowUI(string name,string tip,Sprite sprite=null,System.Action close=null)
    {
        ShowUI(true);
        closeAction = close;
        if (sprite != null)
        {
            _Get<Image>(mImgInfo).sprite = sprite;
        }
        _Get<Text>(mTextName).text = name;
        _Get<Text>(mTextTip).text = tip;
    }
    /// <summary>
    /// Sets only the tip, so the name, sprite and callback from an earlier call stay in place.
    /// </summary>
    public void ShowUI(string tip)
    {
        ShowUI(true);
        _Get<Text>(mTextTip).text = tip;
    }
    public void Update()
    {
        if (_Get<Image>(mImgRotate))
        {
            // Multiplying by deltaTime makes speed a rate in degrees per second about Z, whatever
            // the frame rate.
            _Get<Image>(mImgRotate).transform.Rotate( new Vector3(0, 0, speed)* Time.deltaTime);
        }
    }
    void OnClickConfirm()
    {
        // Hiding first lets the callback open this panel again without it being hidden afterward.
        HideUI();
        closeAction?.Invoke();
    }
}

/*
 * Runs the wardrobe panel: three tab toggles each rebuild the list of outfit rows for one body
 * slot, and the panel keeps the created ClothesInfo rows so it can redraw them. Awake binds the
 * UI, reads the outfit table, hides the template row and opens on the Body slot. It relies on
 * ClothesManager having already filled its data. UpdateState redraws the rows when money changes
 * or when the manager reports a wear change. ClickShowHand flashes a pointing-hand hint when an
 * unlock fails.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ClothesPlane : UIBase
{
    /// <summary>
    /// 衣服文本
    /// </summary>
    private readonly string mTextClothes = "mTextClothes";
    /// <summary>
    /// 饰品文本
    /// </summary>
    private readonly string mTextFace = "mTextFace";
    /// <summary>
    /// 裤袜文本
    /// </summary>
    private readonly string mTextPant = "mTextPant";



    private readonly string mTextLevel = "mTextLevel";
    private readonly string mTextDes = "mTextDes";
    private readonly string mTextAddValue = "mTextAddValue";
    private readonly string mBtnUp = "mBtnUp";//升级
    private readonly string mBtnLock = "mBtnLock";//解锁
    private readonly string mGOItem = "mGOItem";

    /// <summary>
    /// 帮助手势
    /// </summary>
    private readonly string mGOHand = "mGOHand";

    /// <summary>
    /// 内容
    /// </summary>
    private readonly string mGOContent = "mGOContent";


    public static ClothesPlane Instance { get; set; }

    void Awake()
    {
        Instance = this;
        BindUI();
        clotheList = AbstractDBModel<ClothesDBModel, ClothesEntity>.Instance.GetList();

        // The template row is hidden so only its copies appear; each copy is activated as it is
        // made.
        _Get<GameObject>(mGOItem).SetActive(false);
        ChangeOtherDress(DressClothesType.Body);

        // A change in money can flip rows between affordable and not affordable, so it triggers
        // UpdateState.
        EventManager.OnMoneyValueChange.AddEventHandler(UpdateState);
    }
    public List<ClothesEntity> clotheList;

    public List<ClothesInfo> itemInfos;


    /// <summary>
    /// 衣服按钮
    /// </summary>
    /// <param name="isOn"></param>
    private void OnClickClothes(bool isOn)
    {
        // Toggle callbacks fire both when a toggle turns on and when it turns off. Only turning on
        // rebuilds the list, while the label colour follows the state.
        if (isOn)
        {

            ChangeOtherDress(DressClothesType.Body);
            //更改选项颜色
            _Get<Text>(mTextClothes).color = Color.black;
        }
        else
        {
            _Get<Text>(mTextClothes).color = Color.white;
        }
    }

    /// <summary>
    /// 额外装饰按钮
    /// </summary>
    /// <param name="isOn"></param>
    private void OnClickFace(bool isOn)
    {
        if (isOn)
        {

            ChangeOtherDress(DressClothesType.Face);
            //更改选项颜色
            _Get<Text>(mTextFace).color = Color.black;
        }
        else
        {
            _Get<Text>(mTextFace).color = Color.white;
        }
    }

    /// <summary>
    /// 裤袜按钮
    /// </summary>
    /// <param name="isOn"></param>
    private void OnClickPant(bool isOn)
    {
        if (isOn)
        {
            ChangeOtherDress(DressClothesType.Pants);
            //更改选项颜色
            _Get<Text>(mTextPant).color = Color.black;
        }
        else
        {
            _Get<Text>(mTextPant).color = Color.white;
        }
    }

    //==================================================
    private void ChangeOtherDress(DressClothesType dressClothesType)
    {
        for (int i = 0; i < itemInfos.Count; i++)
        {
            // Destroy takes effect at the end of the frame, but the list is cleared at once, so
            // later refreshes never touch the old rows.
            Destroy(itemInfos[i].gameObject);
        }
        itemInfos.Clear();
        for (int i = 0; i < clotheList.Count; i++)
        {
            if (clotheList[i].dressType == (int)dressClothesType)
            {
                GameObject _go = Instantiate(_Get<GameObject>(mGOItem), _Get<GameObject>(mGOContent).transform);
                _go.SetActive(true);
                _go.name = clotheList[i].name;
                // Row data comes from ClothesManager by ID, so rows share the manager's
                // ClothesData objects. GetClothesData returns null if the manager has not filled
                // its table yet.
                _go.GetComponent<ClothesInfo>().InitInfo(ClothesManager.Instance.GetClothesData(clotheList[i].ID));
                itemInfos.Add(_go.GetComponent<ClothesInfo>());
            }
        }
    }

    public void UpdateState()
    {

        // Skips all redraws while the panel is hidden.
        if (isThisUIShow)
        {
            for (int i = 0; i < itemInfos.Count; i++)
            {
                itemInfos[i].UpdateUI();
            }
        }
    }

    public void OnClickHelp()
    {
        JianZhiPanel.Instance.ShowUI(true);
    }

    public void ClickShowHand()
    {
        // CancelInvoke runs first, so repeated failed clicks restart the three-second timer
        // instead of an earlier timer hiding the hand too soon.
        CancelInvoke("HideHand");
        ShowHand();
        Invoke("HideHand", 3);
    }
    void ShowHand()
    {
        _Get<GameObject>(mGOHand).SetActive(true);
        _Get<GameObject>(mGOHand).GetComponent<Animation>().Play();
    }
    void HideHand()
    {
        _Get<GameObject>(mGOHand).SetActive(false);
    }
}

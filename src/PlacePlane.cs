/*
 * Builds the location list UI. Awake clones a hidden row template once per PlaceEntity from
 * PlaceManager and keeps each row's PlaceInfo. Money changes then refresh the rows while the panel
 * is shown. Rows call back in to clear the equipped state and to flash the hand hint.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlacePlane : UIBase
{
    readonly string mGOItem = "mGOItem";
    readonly string mGOContent = "mGOContent";
    readonly string mGOHand = "mGOHand";
    public static PlacePlane Instance { get; set; }
    public List<PlaceEntity> placeInfoList;
    public List<PlaceInfo> itemInfos;
    private void Awake()
    {
        Instance = this;
        BindUI();
        EventManager.OnMoneyValueChange.AddEventHandler(UpdateState);
        // Reads the list that PlaceManager fills in its Start, so this panel must wake after that
        // Start has run.
        placeInfoList = PlaceManager.Instance.placeInfoList;
        // The template stays hidden so that only the clones appear, and each clone is re-enabled
        // and named after its location.
        _Get<GameObject>(mGOItem).SetActive(false);
        for (int i = 0; i < placeInfoList.Count; i++)
        {
            var itemGO = GameObject.Instantiate(_Get<GameObject>(mGOItem), _Get<GameObject>(mGOContent).transform);
            itemGO.SetActive(true);
            itemGO.name = placeInfoList[i].name;
            itemGO.GetComponent<PlaceInfo>().InitInfo(placeInfoList[i]);
            itemInfos.Add(itemGO.GetComponent<PlaceInfo>());
        }
    }
    public void ChangeAllToNotSelect()
    {
        for (int i = 0; i < itemInfos.Count; i++)
        {
            itemInfos[i].ChangeStateToNotSelect();
        }
    }
    /// <summary>
    /// 更新状态
    /// </summary>
    public void UpdateState()
    {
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
        // Cancelling the pending hide first means repeated clicks keep the hand up for three
        // seconds after the last click.
        CancelInvoke("HideHand");
        ShowHand();
        Invoke("HideHand", 3f);
    }
    private void ShowHand()
    {
        _Get<GameObject>(mGOHand).SetActive(true);
        _Get<GameObject>(mGOHand).GetComponent<Animation>().Play();
    }
    private void HideHand()
    {
        _Get<GameObject>(mGOHand).SetActive(false);
    }
}

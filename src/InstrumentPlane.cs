/*
 * Builds the instrument list UI. Awake hides the mGOItem template and clones it under mGOContent
 * once per InstrumentEntity in InstrumentManager's list, then initialises each clone's
 * InstrumentInfo with the matching InstrumentData. It relies on InstrumentManager.Instance being
 * set first. On each muscle-value change the rows refresh, but only while the panel is shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InstrumentPlane : UIBase
{
    private readonly string mGOItem = "mGOItem";
    private readonly string mGOContent = "mGOContent";

    public List<InstrumentEntity> instrumentInfoList;

    public List<InstrumentInfo> itemInfos;

    public static InstrumentPlane Instance { get; set; }
    private void Awake()
    {
        Instance = this;
        BindUI();

        EventManager.OnMuscleValueChange.AddEventHandler(UpdateInfo);

        instrumentInfoList = InstrumentManager.Instance.instrumentInfoList;

        // The template is hidden first, so only the clones show as active rows.
        _Get<GameObject>(mGOItem).SetActive(false);
        for (int i = 0; i < instrumentInfoList.Count; i++)
        {
            GameObject go = Instantiate(_Get<GameObject>(mGOItem), _Get<GameObject>(mGOContent).transform);
            go.SetActive(true);
            go.name = instrumentInfoList[i].name;
            go.GetComponent<InstrumentInfo>().InitInfo(InstrumentManager.Instance.GetInstrumentData(instrumentInfoList[i].ID));
            itemInfos.Add(go.GetComponent<InstrumentInfo>());
        }
    }

    private void UpdateInfo()
    {
        if (isThisUIShow)
        {
            for (int i = 0; i < itemInfos.Count; i++)
            {
                itemInfos[i].UpdateUI();
            }
        }
    }
}

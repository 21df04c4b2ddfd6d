/*
 * Drives one fan-mail card that shows three reward slots for a single item. EmailPanel builds the
 * card, passes three entries to OnInitUI and later calls UpRandomReward with a slot index. Each
 * slot's award count lives in PlayerPrefs, so the card always redraws from the saved counts. Icons
 * load from Resources under EmailPanel.Instance.imgPath, so that panel must already have set its
 * Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class EmailInfo : UIBaseChild
{
    public FanMailData fanMailData;

    private readonly string _mTextTitleTip = "_mTextTitleTip";

    private readonly string _mGOContent = "_mGOContent";

    private readonly string _mTextUpValue1 = "_mTextUpValue1";
    private readonly string _mTextName1 = "_mTextName1";
    private readonly string _mImgLogo1 = "_mImgLogo1";
    private readonly string _mTextUpTimes1 = "_mTextUpTimes1";



    private readonly string _mTextUpValue2 = "_mTextUpValue2";
    private readonly string _mTextName2 = "_mTextName2";
    private readonly string _mImgLogo2 = "_mImgLogo2";
    private readonly string _mTextUpTimes2 = "_mTextUpTimes2";


    private readonly string _mTextUpValue3 = "_mTextUpValue3";
    private readonly string _mTextName3 = "_mTextName3";
    private readonly string _mImgLogo3 = "_mImgLogo3";
    private readonly string _mTextUpTimes3 = "_mTextUpTimes3";


    public void OnInitUI(FanMailData fanMailData)
    {
        // Binding has to come first because UpdateUI reads every widget through _Get.
        BindUI();
        this.fanMailData = fanMailData;
        UpdateUI();
    }

    public void SetNameLabel(string _name)
    {
        this._Get<Text>(_mTextTitleTip).text = _name;
    }

    public void UpdateUI()
    {
        for (int i = 0; i < fanMailData.fanMailEntitiesList.Count; i++)
        {
            var info = fanMailData.fanMailEntitiesList[i];
            var index = i + 1;
            // The count key joins the name, the ID and the 1-based slot number; for example, name
            // "A", ID 7 and slot 2 give "A72UpValue". UpRandomReward builds the same key.
            var upValue = PlayerPrefs.GetInt(info.name + info.ID + (index) + "UpValue", 0);
            this._Get<Image>($"_mImgLogo{index}").sprite = Resources.Load<Sprite>(EmailPanel.Instance.imgPath + info.icon);
            // A slot that has never been awarded shows a placeholder name, no count and a
            // dark-tinted icon; its reward label is shown either way.
            if(upValue != 0)
            {
                this._Get<Text>($"_mTextName{index}").text = info.name;

                this._Get<Text>($"_mTextUpTimes{index}").text = upValue.ToString();

                this._Get<Image>($"_mImgLogo{index}").color = Color.white;
            }
            else
            {
                this._Get<Text>($"_mTextName{index}").text = "???";

                this._Get<Text>($"_mTextUpTimes{index}").text = "";

                this._Get<Image>($"_mImgLogo{index}").color = new Color32(50,50,50,255);
            }


            this._Get<Text>($"_mTextUpValue{index}").text = info.buffType == 1 ? $"效率x{info.upValue}倍" : $"等级提升+{info.upValue}";
        }
    }

    public void UpRandomReward(int v)
    {
        var info = fanMailData.fanMailEntitiesList[v];
        var instrumentData = InstrumentManager.Instance.GetInstrumentData(info.upInstrument);
        // Type 1 multiplies BuffValue, so 2 with an upValue of 3 becomes 6. Type 2 adds upValue to
        // Level. Any other type changes nothing, but the award is still counted.
        if (info.buffType == 1)
        {
            instrumentData.BuffValue *= info.upValue;
        }
        else if (info.buffType == 2)
        {
            instrumentData.Level += info.upValue;
        }

        // v is 0-based, so it is shifted by one to match the keys that UpdateUI reads.
        var upValue = PlayerPrefs.GetInt(info.name + info.ID + (v + 1) + "UpValue", 0);
        upValue++;
        PlayerPrefs.SetInt(info.name + info.ID + (v + 1) + "UpValue", upValue);
        UpdateUI();
    }
}

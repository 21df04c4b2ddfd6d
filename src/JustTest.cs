/*
 * Debug helper whose button handlers add money or muscle, toggle an auto-click flag and its label,
 * and switch the player's Spine pose or actions. Start parses value1 and value2 into NumberInfo
 * values and builds a string list made of "100" followed by "000" entries.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JustTest : MonoBehaviour
{
    private bool isOn;

    public Text clickAuto;
    public Image image;
    public float jianGe = 0.3f;

    public LoopType loopType;

    public string value1 = "125a";
    public string value2 = "125a";
    public string result1 = "";
    public string result2 = "";


    public int times;

    public string showInfo;

    NumberInfo ints;

    List<string> allNumbers;

    private void Start()
    {
        allNumbers = new List<string>();
        int a = 100;
        char strC = 'b';
        int bCount = 0;
        // bCount becomes the index of 'b' in GameTool.numberStr, or stays 0 if it is absent.
        for (int i = 0; i < GameTool.numberStr.Length; i++)
        {
            if (GameTool.numberStr[i].Equals(strC))
            {
                bCount =i;
                break;
            }
        }
        allNumbers.Add(a.ToString());
        // Adds bCount + 1 "000" entries; with 'b' at index 1 the list becomes "100", "000", "000".
        while(bCount>=0)
        {
            allNumbers.Add("0".ToString() + "0" + "0");
            bCount--;
        }
        info = GameTool.GetNumberInfoByString(value1);
        info2 = GameTool.GetNumberInfoByString(value2);
    }

    public void OnClickTestAddMoney(int value)
    {
        GlobalData.I_MoneyCount += value;
    }

    public void OnClickTestAddHealth(string value)
    {
        // Takes the same string form as value1 and value2, parsed by
        // GameTool.GetNumberInfoByString.
        GlobalData.N_MuscleCount += GameTool.GetNumberInfoByString(value);
    }

    public void OnClickOpenAuto()
    {
        if (isOn)
        {
            isOn = false;
            clickAuto.text = "打开自动点击";
            StopCoroutine("AutoClick");
        }
        else
        {
            // Turning on only sets the flag and the label here.
            isOn = true;
            clickAuto.text = "关闭自动点击";
        }
    }

    public void OnClickSwitchAnimation()
    {
        PlayerSpineConfig.Instance.ChangeToPose();
    }

    public void OnClickSwitchBig()
    {
        PlayerSpineConfig.Instance.ChangeToHardAction(2);
    }

    public void OnClickSwitchNormal()
    {
        PlayerSpineConfig.Instance.ChangeToLittleAction(1);
    }

    NumberInfo info;
    NumberInfo info2;
    private void Gets()
    {
    }
}

/*
 * Drives the toggle for one trainable body part. The on state is saved per GameObject name in
 * PlayerPrefs. Turning a part on is accepted only while
 * MusclePlane.Instance.i_CurrentSelectBodyPart is below 3, and the length label shows the part's
 * size from GlobalData.sizeCM_Dic whenever an event names this part.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 某个身体部位的下拉菜单
/// </summary>
public class BodyAddItem : UIBaseChild
{
    public readonly string _mGOHidePart = "_mGOHidePart";

    public readonly string _mGOShowPart = "_mGOShowPart";

    public readonly string _mTextLength = "_mTextLength";

    public string m_thisTagetName;

    [HideInInspector]
    public Toggle toggle;

    // Use this for initialization
    void Awake()
    {
        BindUI();
        toggle = GetComponent<Toggle>();
        // The listener is added before isOn is restored, so restoring a saved true onto an off
        // toggle runs SwitchThis and counts the part against the limit of three.
        toggle.onValueChanged.AddListener(SwitchThis);
        _Get<GameObject>(_mGOShowPart).gameObject.SetActive(false);
        if (PlayerPrefs.GetInt(this.gameObject.name + "isOn", 0) == 1)
        {
            toggle.isOn = true;
        }
        else
        {
            toggle.isOn = false;
        }
        UpdateLengthValue(m_thisTagetName);
    }

    private void OnEnable()
    {
        EventManager.OnCurrentCMShowValueChange.AddEventHandler(UpdateLengthValue);
    }

    private void UpdateLengthValue(string _name)
    {
        // Skips when the event names another part, the size dictionary is not loaded yet, or the
        // label was not bound.
        if (m_thisTagetName.Equals(_name) && GlobalData.sizeCM_Dic != null && _Get<Text>(_mTextLength))
        {
            _Get<Text>(_mTextLength).text = GlobalData.sizeCM_Dic[m_thisTagetName].CurrentCMShowValue + "cm";
        }
    }

    public void SwitchThis(bool isOn)
    {
        if (isOn)
        {
            // Allows up to three selected parts: with 0, 1 or 2 already on, this part is accepted.
            if (MusclePlane.Instance.i_CurrentSelectBodyPart < GlobalData.i_MaxCanSelectBodyPart)
            {
                toggle.isOn = true;
                _Get<GameObject>(_mGOShowPart).SetActive(true);
                MusclePlane.Instance.i_CurrentSelectBodyPart++;

                if (transform.Find("_PartTunShow"))
                    transform.Find("_PartTunShow").gameObject.SetActive(true);
            }
            else
            {
                toggle.isOn = false;
                MusclePlane.Instance.i_CurrentSelectBodyPart++;
                TipPanel.Instance.ShowUITip("最多同时只能锻炼" + GlobalData.i_MaxCanSelectBodyPart + "个部位", TipType.MessageTip);
                return;
            }
            PlayerPrefs.SetInt(this.gameObject.name + "isOn", 1);
        }
        else
        {
            toggle.isOn = false;
            PlayerPrefs.SetInt(this.gameObject.name + "isOn", 0);
            // Turning a part off always gives back one slot.
            MusclePlane.Instance.i_CurrentSelectBodyPart--;
            _Get<GameObject>(_mGOShowPart).SetActive(false);
            if (transform.Find("_PartTunShow"))
                transform.Find("_PartTunShow").gameObject.SetActive(false);
        }
    }

    private void OnDisable()
    {
        // Unsubscribed here to pair with the subscription made in OnEnable.
        EventManager.OnCurrentCMShowValueChange.RemoveEventHandler(UpdateLengthValue);
    }
}

/*
 * Drives the top status bar. It mirrors muscle, money, diamond and rate values from GlobalData
 * into labels through EventManager subscriptions, and in Update it fills a progress image and adds
 * passive muscle once per addTimeNowValue seconds. It slides its content area and the email icon
 * between marker objects with DOTween. It also swaps in one tab sub-panel at a time: each is
 * loaded from Resources, cached as a prefab and instantiated under the content area, with
 * currentPanel, isShow and timer as the shared state.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StatePanel : UIBase
{
    public static StatePanel Instance { get; set; }

    private readonly string mGOContent = "mGOContent";
    /// <summary>
    /// Public so other classes can look the label up through StatePanel.Instance._Get, as
    /// SportManSingle does to aim its collect effect.
    /// </summary>
    public readonly string mTextMuscleValue = "mTextMuscleValue";
    public readonly string mTextMoney = "mTextMoney";
    private readonly string mTextDiamond = "mTextDiamond";
    private readonly string mBtnClickHide = "mBtnClickHide";
    private readonly string mTextAddMuscleValue = "mTextAddMuscleValue";
    private readonly string mTextAddMoneyValue = "mTextAddMoneyValue";
    private readonly string mTextAddDiamondValue = "mTextAddDiamondValue";

    private readonly string mGOItem = "mGOItem";

    private readonly string mGOShowPoint = "mGOShowPoint";
    private readonly string mGOHidePoint = "mGOHidePoint";
    private readonly string mTextAllUpMuscleValue = "mTextAllUpMuscleValue";
    private readonly string mImgFill = "mImgFill";

    private readonly string mTextClickAddMuscleHandValue = "mTextClickAddMuscleHandValue";

    private readonly string mToggleMuscle = "mToggleMuscle";
    private readonly string mToggleInstrument = "mToggleInstrument";
    private readonly string mToggleWork = "mToggleWork";
    private readonly string mTogglePlace = "mTogglePlace";
    private readonly string mToggleDress = "mToggleDress";

    private readonly string mGOEmail = "mGOEmail";
    private readonly string mGOEmailEnd = "mGOEmailEnd";
    private readonly string mGOEmailStart = "mGOEmailStart";

    private readonly string mTextAutoTime = "mTextAutoTime";

    /// <summary>
    /// 肌肉按钮上红点
    /// </summary>
    private readonly string mGORedPoint_Muscle = "mGORedPoint_Muscle";
    private readonly string mGORedPoint_Instrument = "mGORedPoint_Instrument";
    private readonly string mGORedPoint_WorkSkill = "mGORedPoint_WorkSkill";

    /// <summary>
    /// Prefab cache filled lazily by LoadPanel; it holds loaded prefabs rather than instances, so
    /// each tab switch builds a fresh copy.
    /// </summary>
    public Dictionary<string, GameObject> stateViewDic = new Dictionary<string, GameObject>();

    /// <summary>
    /// The tab panel instance currently under the content area, null until the first tab opens. Its
    /// GameObject name equals its StatePanelName value, which the tab handlers compare against.
    /// </summary>
    [HideInInspector]
    public UIBase currentPanel;


    /// <summary>
    /// True while the content area sits at the show point; it flips as soon as a slide starts, not
    /// when the slide ends.
    /// </summary>
    private bool isShow = true;
    private float switchTime = 0.5f;
    /// <summary>
    /// Seconds accumulated toward the next passive muscle tick.
    /// </summary>
    private float timer;

    /// <summary>
    /// Handlers are registered in Awake, so the labels follow every later broadcast of these
    /// events.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        BindUI();
        EventManager.OnMuscleValueChange.AddEventHandler(ChangeMuscle);
        EventManager.OnMuscleAddValueChange.AddEventHandler(ChangeAddMuscle);
        EventManager.OnMoneyValueChange.AddEventHandler(ChangeMoney);
        EventManager.OnDiamondValueChange.AddEventHandler(ChangeDiamond);
        EventManager.OnClickMuscleAddValueChange.AddEventHandler(ChangeClickAddMuscle);
        EventManager.OnAllAddMuscleTempValueChange.AddEventHandler(OnAllMuscleValueGet);
    }

    private void Start()
    {
        InitUI();
        // Called once directly so the multiplier label is right before its event first fires.
        OnAllMuscleValueGet();

        // Until the tutorial flag is set, the bar hides itself through GlobalTimer with a delay
        // argument of 2. In the editor this also requires IS_EDITOR_SHOW_TUTORIAL to be nonzero.
        if (PlayerPrefs.GetInt("IS_SHOW_TUTORIAL", 0) == 0)
        {
            if (Application.isEditor && PlayerPrefs.GetInt("IS_EDITOR_SHOW_TUTORIAL",0) == 0)
            {
                return;
            }
            GlobalTimer.Instance.AddTimer(2, () =>
            {
                OnClickHideLow();
            }, false);
        }
    }

    private void InitUI()
    {
        _Get<Text>(mTextMuscleValue).text = GlobalData.N_MuscleCount.showInfo;
        _Get<Text>(mTextAddMuscleValue).text = GlobalData.realAddMuscleValue.showInfo;
        _Get<Text>(mTextMoney).text = GlobalData.I_MoneyCount.ToString();
        _Get<Text>(mTextDiamond).text = GlobalData.I_DiamondCount.ToString();
        _Get<Text>(mTextClickAddMuscleHandValue).text = GlobalData.N_ClickAddMuscle.showInfo;

        // Registers AutoPanelTime with TimerCenter under a fixed key, so the auto-click countdown
        // label keeps being refreshed.
        MonoSingleton<TimerCenter>.Instance.AddActionToSecondUpdate("Auto_time_StatePanel", AutoPanelTime);
    }

    public void HideEmail()
    {
        // Snaps to the end marker first, so the slide back always covers the full distance to the
        // start marker.
        _Get<GameObject>(mGOEmail).transform.localPosition = _Get<GameObject>(mGOEmailEnd).transform.localPosition;
        _Get<GameObject>(mGOEmail).transform.DOLocalMove(_Get<GameObject>(mGOEmailStart).transform.localPosition, switchTime);
    }

    private void AutoPanelTime()
    {
        _Get<Text>(mTextAutoTime).text = AutoClickPanel.Instance._Get<Text>(AutoClickPanel.Instance.mTextTimeTip).text;
        // When the auto-click time has run out, the label's Animation runs; otherwise the
        // Animation is disabled and the colour is forced back to white.
        if (AutoClickPanel.Instance._residueTime <= 0)
        {
            _Get<Text>(mTextAutoTime).GetComponent<Animation>().enabled = true;
        }
        else
        {
            _Get<Text>(mTextAutoTime).GetComponent<Animation>().enabled = false;
            _Get<Text>(mTextAutoTime).color = Color.white;
        }

    }

    private void OnAllMuscleValueGet()
    {
        // Shows the combined multiplier, e.g. 1.5 + 0.5 gives x2, and hides the label when the sum
        // is zero or less.
        if (GlobalData.I_AddMuscleTotalUpValue + GlobalData.autoTimeAddValue <= 0)
        {
            _Get<Text>(mTextAllUpMuscleValue).gameObject.SetActive(false);
            return;
        }
        _Get<Text>(mTextAllUpMuscleValue).gameObject.SetActive(true);
        _Get<Text>(mTextAllUpMuscleValue).text = "x" + (GlobalData.I_AddMuscleTotalUpValue + GlobalData.autoTimeAddValue);
    }

    private void ChangeMuscle()
    {
        _Get<Text>(mTextMuscleValue).text = GlobalData.N_MuscleCount.showInfo.ToString();
    }

    private void ChangeAddMuscle()
    {
        _Get<Text>(mTextAddMuscleValue).text = GlobalData.realAddMuscleValue.showInfo;
    }

    private void ChangeMoney()
    {
        _Get<Text>(mTextMoney).text = GlobalData.I_MoneyCount.ToString();
    }
    private void ChangeDiamond()
    {
        _Get<Text>(mTextDiamond).text = GlobalData.I_DiamondCount.ToString();
    }

    private void ChangeClickAddMuscle()
    {
        _Get<Text>(mTextClickAddMuscleHandValue).text = GlobalData.N_ClickAddMuscle.showInfo;
    }

    private void Update()
    {
        // Passive gain runs only while the per-tick count is positive; otherwise timer keeps its
        // value and the fill image stays where it was.
        if (GlobalData.N_AddMuscleCount.showNumber > 0)
        {
            timer += Time.deltaTime;
            // Fraction of the interval elapsed, e.g. an interval of 2 s and a timer of 1.5 s give
            // 0.75.
            _Get<Image>(mImgFill).fillAmount = timer * (1f / GlobalData.addTimeNowValue);

            if (timer >= GlobalData.addTimeNowValue)
            {
                // Resetting to zero instead of subtracting the interval drops whatever time the
                // last frame ran past the interval.
                timer = 0;
                GlobalData.N_MuscleCount += GlobalData.realAddMuscleValue;
            }
        }
    }

    public void JustHide()
    {
        if (isShow)
        {
            // The button stays disabled until the tween completes, so a second click cannot start
            // a competing slide.
            _Get<Button>(mBtnClickHide).interactable = false;
            _Get<GameObject>(mGOContent).transform.DOLocalMove(_Get<GameObject>(mGOHidePoint).transform.localPosition, switchTime).OnComplete(() =>
            {
                _Get<Button>(mBtnClickHide).interactable = true;
            });
            // With a pending email red point, the icon slides from the start marker to the end
            // marker; otherwise it is parked at the start marker.
            if (EmailPanel.Instance.isShowRedPoint)
            {
                _Get<GameObject>(mGOEmail).transform.localPosition = _Get<GameObject>(mGOEmailStart).transform.localPosition;
                _Get<GameObject>(mGOEmail).transform.DOLocalMove(_Get<GameObject>(mGOEmailEnd).transform.localPosition, switchTime);
            }
            else
            {
                _Get<GameObject>(mGOEmail).transform.localPosition = _Get<GameObject>(mGOEmailStart).transform.localPosition;
            }
            EventManager.OnClickHideLow.BroadCastEvent(ShowRoleWay.Hide);
            // A negative Y scale flips the button graphic upside down, and JustShow restores a
            // scale of 1.
            _Get<Button>(mBtnClickHide).transform.localScale = new Vector3(1, -1, 1);
            isShow = false;
        }
    }

    public void JustShow()
    {
        if (!isShow)
        {
            _Get<Button>(mBtnClickHide).interactable = false;
            _Get<GameObject>(mGOContent).transform.DOLocalMove(_Get<GameObject>(mGOShowPoint).transform.localPosition, switchTime).OnComplete(() =>
            {
                _Get<Button>(mBtnClickHide).interactable = true;
            });

            // Runs the email slide opposite to JustHide, from end to start, when the red point is
            // pending.
            if (EmailPanel.Instance.isShowRedPoint)
            {
                _Get<GameObject>(mGOEmail).transform.localPosition = _Get<GameObject>(mGOEmailEnd).transform.localPosition;
                _Get<GameObject>(mGOEmail).transform.DOLocalMove(_Get<GameObject>(mGOEmailStart).transform.localPosition, switchTime);
            }
            else
            {
                _Get<GameObject>(mGOEmail).transform.localPosition = _Get<GameObject>(mGOEmailStart).transform.localPosition;
            }
            EventManager.OnClickHideLow.BroadCastEvent(ShowRoleWay.Show);
            _Get<Button>(mBtnClickHide).transform.localScale = new Vector3(1, 1, 1);
            isShow = true;
        }
    }

    public void OnClickHideLow()
    {
        if (isShow)
        {
            JustHide();
        }
        else
        {
            JustShow();
        }
    }

    /// <summary>
    /// Toggle handler. Calls with isOn false are ignored, and reselecting the open tab returns
    /// early so the panel is not rebuilt. Otherwise the old panel is hidden and destroyed before
    /// the new one is instantiated and shown without effect.
    /// </summary>
    public void OnClickMuscle(bool isOn)
    {
        if (isOn)
        {
            if (currentPanel != null && currentPanel.name == StatePanelName.musclePanel)
            {
                return;
            }

            if (currentPanel != null)
            {
                currentPanel.HideUI();
                Destroy(currentPanel.gameObject);
            }
            currentPanel = LoadPanel(StatePanelName.musclePanel);
            currentPanel.ShowUI(false);
            // Keeps the toggle in step when the method is called from code. Unity's Toggle raises
            // onValueChanged only on a change, and any re-entry returns at the name check above.
            _Get<Toggle>(mToggleMuscle).isOn = true;
        }
    }

    /// <summary>
    /// Same pattern as OnClickMuscle, for the instrument panel.
    /// </summary>
    public void OnClickInstrument(bool isOn)
    {
        if (isOn)
        {
            if (currentPanel != null && currentPanel.name == StatePanelName.instrumentPanel)
            {
                return;
            }

            if (currentPanel != null)
            {
                currentPanel.HideUI();
                Destroy(currentPanel.gameObject);
            }
            currentPanel = LoadPanel(StatePanelName.instrumentPanel);
            currentPanel.ShowUI(false);

            _Get<Toggle>(mToggleInstrument).isOn = true;
        }
    }

    /// <summary>
    /// Same pattern, for the work-skill panel.
    /// </summary>
    public void OnClickWork(bool isOn)
    {
        if (isOn)
        {
            if (currentPanel != null && currentPanel.name == StatePanelName.workSkillPanel)
            {
                return;
            }

            if (currentPanel != null)
            {
                currentPanel.HideUI();
                Destroy(currentPanel.gameObject);
            }
            currentPanel = LoadPanel(StatePanelName.workSkillPanel);
            currentPanel.ShowUI(false);

            _Get<Toggle>(mToggleWork).isOn = true;
        }
    }

    /// <summary>
    /// Same pattern, for the place panel.
    /// </summary>
    private void OnClickPlace(bool isOn)
    {
        if (isOn)
        {
            if (currentPanel != null && currentPanel.name == StatePanelName.placePanel)
            {
                return;
            }

            if (currentPanel != null)
            {
                currentPanel.HideUI();
                Destroy(currentPanel.gameObject);
            }
            currentPanel = LoadPanel(StatePanelName.placePanel);
            currentPanel.ShowUI(false);

            _Get<Toggle>(mTogglePlace).isOn = true;
        }
    }

    /// <summary>
    /// Same pattern, for the clothes panel named by StatePanelName.dressPanel.
    /// </summary>
    private void OnClickDress(bool isOn)
    {
        if (isOn)
        {
            if (currentPanel != null && currentPanel.name == StatePanelName.dressPanel)
            {
                return;
            }

            if (currentPanel != null)
            {
                currentPanel.HideUI();
                Destroy(currentPanel.gameObject);
            }
            currentPanel = LoadPanel(StatePanelName.dressPanel);
            currentPanel.ShowUI(false);

            _Get<Toggle>(mToggleDress).isOn = true;
        }
    }
    /// <summary>
    /// Loads basePath + panelName from Resources on first use, e.g. UI/ClothesPanel for the dress
    /// tab. It then instantiates the prefab under the content area, so the panel moves with the
    /// slide. Naming the instance after panelName lets the tab handlers recognise the open panel.
    /// </summary>
    private UIBase LoadPanel(string panelName)
    {
        if (!stateViewDic.ContainsKey(panelName))
        {
            stateViewDic.Add(panelName, Resources.Load<GameObject>(StatePanelName.basePath + panelName));
        }
        GameObject go = Instantiate(stateViewDic[panelName], _Get<GameObject>(mGOContent).transform);
        go.name = panelName;
        // The UIBase component must sit on the prefab's root object.
        return go.GetComponent<UIBase>();
    }

    public void OnClickOpenAutoClick()
    {
        AutoClickPanel.Instance.ShowUI();
    }

    public void OnClickEmail()
    {
        EmailPanel.Instance.ShowUI();
    }

    public void OnClickZhiBo()
    {
        ZhiBoPanel.Instance.ShowUI();
    }

    public void OnClickOpenJianZhi()
    {
        JianZhiPanel.Instance.ShowUI();
    }

    public void RedPointMuscle(bool state)
    {
        _Get<GameObject>(mGORedPoint_Muscle).SetActive(state);
    }

    public void RedPointInstrument(bool state)
    {
        _Get<GameObject>(mGORedPoint_Instrument).SetActive(state);
    }

    public void RedPointWorkSkill(bool state)
    {
        _Get<GameObject>(mGORedPoint_WorkSkill).SetActive(state);
    }
}

/// <summary>
/// Resource names for the tab panels; each is appended to basePath for Resources.Load and reused as
/// the instance name, and the dress tab loads ClothesPanel.
/// </summary>
public class StatePanelName
{
    public const string basePath = "UI/";
    public const string musclePanel = "MusclePanel";
    public const string instrumentPanel = "InstrumentPanel";
    public const string placePanel = "PlacePanel";
    public const string workSkillPanel = "WorkSkillPanel";
    public const string dressPanel = "ClothesPanel";
}

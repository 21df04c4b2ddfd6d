/*
 * Runs the character panel: each tap adds score and fills a gauge, and a full gauge starts a timed
 * burst in which taps add a multiplied amount while the gauge drains. When
 * EventManager.OnClickHideLow fires, it also tweens the role and background between the show and
 * hide points. On Awake it restores the saved background, and DropItem places equipment sprites
 * into slots. UI parts are fetched by name with _Get, so BindUI must run first in Awake.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public enum ShowRoleWay
{
    Show,
    Hide
}

public class RolePanel : UIBase
{
    public static RolePanel Instance { get; set; }

    private readonly string mImgBG = "mImgBG";
    private readonly string mGOBG = "mGOBG";
    private readonly string mGOShowPoint = "mGOShowPoint";
    private readonly string mGOHidePoint = "mGOHidePoint";
    private readonly string mGOBigEffect = "mGOBigEffect";
    private readonly string mImgFill = "mImgFill";
    private readonly string mImgDropItem = "mImgDropItem";
    private readonly string mGOContent = "mGOContent";
    
    
    
    public GameObject playerRole;
    public RectTransform dropItemUpPoint;
    /// <summary>
    /// Indexed by equipment id minus one, so id 1 lands on objectPoints[0].
    /// </summary>
    public Transform[] objectPoints;

    /// <summary>
    /// Read from the role's x scale in Awake and applied to all three axes by SetToView.
    /// </summary>
    public float orginScale;
    public float upScaleValue = 1.55f;

    private float switchTime = 0.5f;
    private string dropPath = "Image/InstrumentDropItem/";

    /// <summary>
    /// isInBigAction switches ClickBody into burst mode, where each tap adds nowValue, until the
    /// drain tween completes.
    /// </summary>
    bool isInBigAction = false;
    NumberInfo nowValue;

    private void Awake()
    {
        Instance = this;
        BindUI();
        EventManager.OnClickHideLow.AddEventHandler(SetToView);
        orginScale = playerRole.transform.localScale.x;
        playerRole.transform.localPosition = this._Get<GameObject>(mGOShowPoint).transform.localPosition;
        // Only a non-empty saved path is reapplied, and ChangeImgBG writes the same path back.
        if (string.IsNullOrEmpty(PlayerPrefs.GetString("NowBGPic", ""))==false)
        {
            ChangeImgBG(PlayerPrefs.GetString("NowBGPic", ""));
        }
    }

    private void Start()
    {
        InitUI();
    }

    private void InitUI()
    {
        // Fill is clicks divided by the target, e.g. 3 clicks of 10 gives 0.3.
        this._Get<Image>(mImgFill).fillAmount = GlobalData.I_CurrentClickMuscleStateValue * (1.0f / GlobalData.i_NeedClickToBigActionValue);
    }

    public void SetToView(ShowRoleWay way)
    {
        if (way == ShowRoleWay.Show)
        {
            playerRole.transform.DOLocalMove(this._Get<GameObject>(mGOShowPoint).transform.localPosition, switchTime);
            playerRole.transform.DOScale(Vector3.one * orginScale, switchTime);
            this._Get<GameObject>(mGOBG).transform.DOScale(Vector3.one, switchTime);

            // The burst effect sits at y 420 in the shown view and at the origin in the hidden
            // one.
            this._Get<GameObject>(mGOBigEffect).transform.localPosition = new Vector2(0, 420);
        }
        else if (way == ShowRoleWay.Hide)
        {
            playerRole.transform.DOLocalMove(this._Get<GameObject>(mGOHidePoint).transform.localPosition, switchTime);
            playerRole.transform.DOScale(Vector3.one * orginScale * upScaleValue, switchTime);
            this._Get<GameObject>(mGOBG).transform.DOScale(Vector3.one * upScaleValue, switchTime);

            this._Get<GameObject>(mGOBigEffect).transform.localPosition = Vector2.zero;
        }
    }

    public void ChangeImgBG(string path)
    {
        PlayerPrefs.SetString("NowBGPic", path);
        this._Get<Image>(mImgBG).sprite = Resources.Load<Sprite>(path);
    }

    private void OnClickAddHealth()
    {
        ClickBody();
        
    }

    public void ClickBody(bool fromAuto = false)
    {
        // Manual taps are ignored during auto click; only calls with fromAuto true get through.
        if (AutoClickPanel.Instance.isInAutoClick && !fromAuto)
        {
            return;
        }
        // Burst taps skip the gauge, so the counter stays at 0 until the burst ends.
        if (isInBigAction)
        {
            TipPanel.Instance.ShowUITip("+" + nowValue.showInfo, TipType.ClickAddMuscleTip);
            GlobalData.N_MuscleCount += nowValue;
            return;
        }

        GlobalData.I_CurrentClickMuscleStateValue++;
        this._Get<Image>(mImgFill).fillAmount = GlobalData.I_CurrentClickMuscleStateValue * (1.0f / GlobalData.i_NeedClickToBigActionValue);
        GlobalData.N_MuscleCount += GlobalData.N_ClickAddMuscle;
        TipPanel.Instance.ShowUITip("+" + GlobalData.N_ClickAddMuscle.showInfo, TipType.ClickAddMuscleTip);

        // E.g. with a target of 10, the tenth tap fills the gauge to 1.0 and starts the burst. The
        // counter resets at once, while the gauge drains over i_BrostTime.
        if (GlobalData.I_CurrentClickMuscleStateValue >= GlobalData.i_NeedClickToBigActionValue) //动作变化
        {
            isInBigAction = true;
            PlayerSpineConfig.Instance.ChangeToHardAction(1.2f);
            GlobalData.I_CurrentClickMuscleStateValue = 0;
        

            // Burst gain is computed once, so later changes to N_ClickAddMuscle don't reach it.
            nowValue = GlobalData.N_ClickAddMuscle * GlobalData.i_BrostUpValue;
            DOTween.To(() => this._Get<Image>(mImgFill).fillAmount,
                    x => this._Get<Image>(mImgFill).fillAmount = x, 0, GlobalData.i_BrostTime)
                .OnComplete(() =>
                {
                    PlayerSpineConfig.Instance.ChangeToLittleAction(1);
                    // The burst ends only here, when the drain tween finishes.
                    isInBigAction = false;
                    this._Get<GameObject>(mGOBigEffect).SetActive(false);
                }).SetEase(Ease.Linear);

            // Invoke finds the method by name, so renaming InHelfAction silently stops the halfway
            // change.
            Invoke("InHelfAction" , GlobalData.i_BrostTime*0.5f);
        }
    }

    void InHelfAction()
    {
        PlayerSpineConfig.Instance.ChangeToHardAction(1.7f);
        this._Get<GameObject>(mGOBigEffect).SetActive(true);
    }

    public void DropItem(int id, bool inAnimation = true)
    {
        InstrumentData data = InstrumentManager.Instance.GetInstrumentData(id);
        Sprite sprite = Resources.Load<Sprite>(dropPath + data.spriteName);
        // Clones the mImgDropItem template under mGOContent. The clone starts at dropItemUpPoint's
        // height with the slot's x, then bounces down to the slot over 1.5 s, or is placed there
        // at once when inAnimation is false.
        GameObject itemObj = Instantiate(this._Get<Image>(mImgDropItem).gameObject, this._Get<GameObject>(mGOContent).transform);
        itemObj.GetComponent<Image>().sprite = sprite;
        itemObj.GetComponent<Image>().SetNativeSize();
        Transform targetTransform = objectPoints[id - 1];
        itemObj.transform.position = dropItemUpPoint.transform.position;
        itemObj.GetComponent<RectTransform>().anchoredPosition =
            new Vector2(targetTransform.GetComponent<RectTransform>().anchoredPosition.x,
                itemObj.GetComponent<RectTransform>().anchoredPosition.y);
        if (inAnimation)
        {
            itemObj.transform.DOLocalMoveY(targetTransform.transform.localPosition.y, 1.5f).SetEase(Ease.OutBounce);
        }
        else
        {
            itemObj.GetComponent<RectTransform>().anchoredPosition =
                targetTransform.GetComponent<RectTransform>().anchoredPosition;
        }

        // The key is name + ID + "DropItemState", set to 1 on every drop.
        PlayerPrefs.SetInt(data.name + data.ID + "DropItemState", 1);
    }
}

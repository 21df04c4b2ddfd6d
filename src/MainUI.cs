/*
 * Main screen UI. Awake binds the UI and subscribes to events that toggle the daily-task and
 * target-size red points and play a "+money" popup when the accumulated money changes. Its buttons
 * open the daily task, sport, shop, target, next-day fund and setting panels, load the ad example
 * scene, or wipe saved data.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainUI : UIBase
{
    public static MainUI Instance { get; set; }
    private readonly string mGODailyTaskRedPoint = "mGODailyTaskRedPoint";
    private readonly string mGORedPoint_SportMan = "mGORedPoint_SportMan";
    private readonly string mGORedPoint_TargetSize = "mGORedPoint_TargetSize";
    private readonly string mGOPao = "mGOPao";
    private readonly string mTextCount = "mTextCount";

    private void Awake()
    {
        Instance = this;
        BindUI();

        EventManager.OnShowDailyTaskRedPoint.AddEventHandler((state) =>
          {
              _Get<GameObject>(mGODailyTaskRedPoint).SetActive(state);
          });

        EventManager.OnTagetSizeRedPoint.AddEventHandler((state) =>
        {
            _Get<GameObject>(mGORedPoint_TargetSize).SetActive(state);
        });

        EventManager.OnJiLeiMoneyCountValueChange.AddEventHandler((money)=> {
            // Negative values are ignored; otherwise alpha is reset to 0 before the animation
            // plays and the text shows the new amount.
            if (money < 0) return;
            _Get<GameObject>(mGOPao).GetComponent<CanvasGroup>().alpha = 0;
            _Get<GameObject>(mGOPao).GetComponent<Animation>().Play();
            _Get<Text>(mTextCount).text = "+" + money.ToString();
        });
    }

    void InHelfAction()
    {
        PlayerSpineConfig.Instance.ChangeToHardAction(1);
    }


    public void OnClickOpenDailyTask()
    {
        DailyTaskPanel.Instance.ShowUI();
    }

    public void OnClickSport()
    {
        SportManPanel.Instance.ShowUI();
    }

    public void OnClickPlayAD()
    {
        SceneManager.LoadScene("ADExample");
    }

    public void OnClickShop()
    {
        ShopPanel.Instance.ShowUI();
    }

    public void OnClickGameTarget()
    {
        TargetPanel.Instance.ShowUI();
    }

    public void OnClickDeleteAll()
    {
        Debug.Log("OnClickDeleteAll");
        // Deletes every PlayerPrefs key, which clears all saved progress, then quits;
        // Application.Quit does nothing in the editor.
        PlayerPrefs.DeleteAll();
        Application.Quit();
    }

    public void OnClickLoadExcel()
    {
        Debug.Log("OnClickLoadExcel");
    }

    public void OnClickPig()
    {
        MuscleNextDayPanel.Instance.ShowUI();
    }

    public void OnClickSetting()
    {
        SettingPanel.Instance.ShowUI(true);
    }

    /// <summary>
    /// Called from outside to set the sport-man red point.
    /// </summary>
    public void RedPointSportManUpdate(bool state)
    {
        _Get<GameObject>(mGORedPoint_SportMan).SetActive(state);
    }
}

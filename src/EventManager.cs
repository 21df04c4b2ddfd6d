/*
 * Holds the game's events as static FEvent fields, so any script can subscribe or broadcast
 * without a reference to another object. Subscribers register with AddEventHandler and publishers
 * call BroadCastEvent; the generic versions carry typed arguments. For the wardrobe,
 * ClothesManager both broadcasts OnClothesStateChange after a wear change and handles it, and
 * ClothesPlane listens to OnMoneyValueChange to redraw its rows.
 */
using UnityEngine;

public class EventManager
{
    /// <summary>
    /// Static fields are created once and shared by every script and scene for the whole run.
    /// </summary>
    public static FEvent OnClothesStateChange = new FEvent();

    /// <summary>
    /// 更新每日任务数据
    /// </summary>
    public static FEvent<DailyTaskType, int, int> OnUpdateDailyTaskData = new FEvent<DailyTaskType, int, int>();

    /// <summary>
    /// 是否显示每日任务红点
    /// </summary>
    public static FEvent<bool> OnShowDailyTaskRedPoint = new FEvent<bool>();

    /// <summary>
    /// 工会创建成功
    /// </summary>
    public static FEvent<bool> OnGuildCreated = new FEvent<bool>();

    /// <summary>
    /// 屏幕分辨率改变
    /// </summary>
    public static FEvent<Vector2Int> ScreenResolutionEvt = new FEvent<Vector2Int>();

    public static FEvent<ShowRoleWay> OnClickHideLow = new FEvent<ShowRoleWay>();

    public static FEvent OnMuscleValueChange = new FEvent();
    public static FEvent OnMuscleAddValueChange = new FEvent();
    public static FEvent OnClickMuscleAddValueChange = new FEvent();
    public static FEvent OnMoneyValueChange = new FEvent();
    public static FEvent OnDiamondValueChange = new FEvent();
    public static FEvent OnAllAddMuscleTempValueChange = new FEvent();
    public static FEvent<int> OnJiLeiMoneyCountValueChange = new FEvent<int>();
    public static FEvent OnUnLockSceneNumberValueChange = new FEvent();
    public static FEvent OnUpdateShopItemUI = new FEvent();
    public static FEvent OnTargetSizeQuestStateChange = new FEvent();
    public static FEvent<string> OnCurrentCMShowValueChange = new FEvent<string>();
    public static FEvent<bool> OnTagetSizeRedPoint = new FEvent<bool>();
    public static FEvent OnPassAtLastOneDay = new FEvent();
    public static FEvent OnPassOneDayTimesUpdate = new FEvent();
    /// <summary>
    /// 离线收益  在离线的秒数
    /// </summary>
    public static FEvent<int> OnGetOffLineTime = new FEvent<int>();
}

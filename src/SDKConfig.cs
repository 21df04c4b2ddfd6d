/*
 * Holds static settings for the ad SDK: the screen size read live from Screen, the ad placement
 * and app key strings, and a WeChat user ID kept in PlayerPrefs.
 */
using UnityEngine;
public class SDKConfig
{
    /// <summary>
    /// 获取屏幕宽度的方法
    /// </summary>
    /// <value>The width.</value>
    public static int width
    {
        get
        {
            return  Screen.width;
        }
    }
    /// <summary>
    /// 获取屏幕高度的方法
    /// </summary>
    /// <value>The height.</value>
    public static int height
    {
        get
        {
            return Screen.height;
        }
    }

    public static string ApplicationID = "YOUR_APP_ID";

    public static string MessageStreamID = "YOUR_MESSAGE_STREAM_ID";

    public static string OpenScreenID = "YOUR_OPEN_SCREEN_ID";

    public static string RewardVideo = "YOUR_REWARD_VIDEO_ID";

    public static string BannerID = "YOUR_BANNER_ID";

    public static string insertBannerID = "YOUR_INSERT_BANNER_ID";

    public static string UMKey = "YOUR_UMENG_APP_KEY";  //*正式使用请更换为您在Umeng网站上注册的应用的key，获取方法请参考文档 
    /// <summary>
    /// PlayerPrefs key under which WeChatUserID is stored; WeChatDefuat is the value returned while
    /// nothing has been saved.
    /// </summary>
    private static string WECHATUSERKEY = "WeChatUserID";  //记录微信用户ID
    public static string WeChatDefuat = "WeChatDefuat";    //记载默认ID
    /// <summary>
    /// 记录微信用户ID
    /// </summary>
    public static string WeChatUserID
    {
        get { return PlayerPrefs.GetString(WECHATUSERKEY, WeChatDefuat); }
        set
        {
            // Written straight to PlayerPrefs, and kept across runs once PlayerPrefs saves, for
            // example on quit.
            PlayerPrefs.SetString(WECHATUSERKEY, value);
        }
    }
}

/*
 * Keeps two on/off settings, background music and sound effects, stored in PlayerPrefs as 0 or 1
 * and applied on Awake. Each button flips its flag, applies it through AudioManager, swaps its
 * sprite and then saves. A stored 1 means closed, so a missing key leaves sound on.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingPanel : UIBase
{
    public static SettingPanel Instance { get; set; }
    private readonly string mGOMask = "mGOMask";
    private readonly string mGOContent = "mGOContent";
    private readonly string mBtnBG = "mBtnBG";
    private readonly string mBtnMusic = "mBtnMusic";

    public Sprite show_Sprite; //显示
    public Sprite hide_Sprite; //隐藏

    private bool isCloseBG;
    private bool isCloseMusicEffect;

    private void Awake()
    {
        Instance = this;
        BindUI();
        // Any nonzero stored value counts as closed; only 0 or a missing key means on.
        isCloseBG = (PlayerPrefs.GetInt("isCloseBG", 0) == 0 ? false : true);
        isCloseMusicEffect = (PlayerPrefs.GetInt("isCloseMusicEffect", 0) == 0 ? false : true);
        SetBGMData();
        SetMusicEffectData();
        
    }

    private void OnClickSettingBG()
    {
        isCloseBG = !isCloseBG;
        SetBGMData();
        PlayerPrefs.SetInt("isCloseBG", isCloseBG == false ? 0 : 1);
    }

    private void SetBGMData()
    {
        // For both buttons, hide_Sprite marks the closed state and show_Sprite the open one.
        this._Get<Button>(mBtnBG).GetComponent<Image>().sprite = (isCloseBG==true ? hide_Sprite : show_Sprite);
        
        if (isCloseBG)
        {
            AudioManager.Instance.CloseBGM();
        }
        else
        {
            AudioManager.Instance.OpenBGM();
        }
    }

    private void OnClickSettingMusic()
    {
        isCloseMusicEffect = !isCloseMusicEffect;
        SetMusicEffectData();
        PlayerPrefs.SetInt("isCloseMusicEffect", isCloseMusicEffect == false ? 0 : 1);
    }

    private void SetMusicEffectData()
    {
        this._Get<Button>(mBtnMusic).GetComponent<Image>().sprite = (isCloseMusicEffect
            ? hide_Sprite
            : show_Sprite);

        if (isCloseMusicEffect)
        {
            AudioManager.Instance.CloseMusicEffect();
        }
        else
        {
            AudioManager.Instance.OpenMusicEffect();
        }
    }
}

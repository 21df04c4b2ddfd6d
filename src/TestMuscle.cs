/*
 * Test panel with handlers that switch the player's Spine body through PlayerSpineConfig's little
 * and hard actions, passing 1f to each.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestMuscle : UIBase
{
    readonly string mTextls = "mTextls";
    readonly string mGOInfo = "mGOInfo";
    void Awake()
    {
        BindUI();
    }
    void OnClickChangeBodySmall()
    {
        
    }
    void OnClickChangeBodyMiddle()
    {
        
    }
    void OnClickChangeBodyBig()
    {
        
    }
    void OnClickChangeToLittle()
    {
        PlayerSpineConfig.Instance.ChangeToLittleAction(1f);
    }
    void OnClickChangeToBig()
    {
        PlayerSpineConfig.Instance.ChangeToHardAction(1f);

    }
}

/*
 * Loads the settings table once into a lookup keyed by type name and keeps this object across
 * scene loads. Callers should wait for LoadSettingFinish before calling GetSettingInfo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class GameSetting : MonoSingleton<GameSetting>
{

    private Dictionary<string, string[]> settingValueDic = new Dictionary<string, string[]>();

    [HideInInspector]
    public bool LoadSettingFinish = false;

    void Awake()
    {
        // The editor loads at once; on a device, loading waits 0.5 s and then waits until
        // OpenScenePanel reports its files are loaded.
        if (Application.isEditor)
            LoadSetting();
        else
            StartCoroutine(WaitForSettingDownLoad());
        DontDestroyOnLoad(this.gameObject);
    }

    IEnumerator WaitForSettingDownLoad()
    {
        yield return new WaitForSeconds(0.5f);
        yield return new WaitUntil(() => OpenScenePanel.Instance.LoadFileFinish);
        LoadSetting();
    }

    void LoadSetting()
    {
        
            List<SettingEntity> settingEntities = SettingDBModel.Instance.GetList();
        for (int i = 0; i < settingEntities.Count; i++)
        {
            // Each type name maps to its three values in column order; a repeated TypeName makes
            // Dictionary.Add throw.
            settingValueDic.Add(settingEntities[i].TypeName, new string[] { settingEntities[i].Value1, settingEntities[i].Value2, settingEntities[i].Value3 });
        }
        Debug.Log("Setting Finish");
        LoadSettingFinish = true;
    }

    public string[] GetSettingInfo(string typeName)
    {
        string[] value;
        // An unknown name leaves value null, and null is returned.
        settingValueDic.TryGetValue(typeName, out value);
        return value;
    }
    
}

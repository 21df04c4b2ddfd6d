/*
 * Loads the language table into a static ID-to-text dictionary on the first Awake and serves
 * lookups through GetLanguage.
 */
using UnityEngine;
using System.Collections.Generic;

public class Language : MonoBehaviour
{
    private static Dictionary<string, string> languageDic = new Dictionary<string, string>();

 

    private static bool isInit = false;

    private void Awake()
    {
        LoadLanguageExcel();
    }

    private void LoadLanguageExcel()
    {
        // The static flag keeps a second instance from reloading, which would make Dictionary.Add
        // throw on the keys already present.
        if (isInit) return;
        isInit = true;
        List<LanguageEntity> languageEntityList = LanguageDBModel.Instance.GetList();
        for (int i = 0; i < languageEntityList.Count; i++)
        {
            languageDic.Add(languageEntityList[i].LANGUAGE_ID, languageEntityList[i].LANGUAGE_VALUE);
        }
    }

    public static string GetLanguage(string languageID)
    {
        string result = "";
        languageDic.TryGetValue(languageID, out result);

        // A missing ID or empty text logs an error and returns the ID itself, so the UI shows the
        // key instead of blank text.
        if (string.IsNullOrEmpty(result))
        {
            Debug.LogError("找不到语言ID:" + languageID);
            return languageID;
        }

        return result;
    }
}

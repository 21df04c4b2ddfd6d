/*
 * Copies the bundled data tables from StreamingAssets into the persistent data folder. Awake
 * publishes the static Instance and fills the fixed list of table file names. CopyFile must
 * therefore run after Awake; it walks that list and overwrites each target file.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using Newtonsoft.Json;
using UnityEngine.UI;

public class ExcelLoad : MonoBehaviour
{
    public static ExcelLoad Instance
    {
        get;
        set;
    }

    bool isCopyFile = false;
    public List<string> excelFile;

    public int Version;


    void Awake()
    {
        Instance = this;
        // Lists the sixteen table files in the order CopyFile processes them.
        excelFile = new List<string>() { "BodyMove.data         ",
                                        "BodyPart.data         ",
                                        "Clothes.data          ",
                                        "Dailytask.data        ",
                                        "FanMail.data          " ,
                                        "Gemhouse.data         " ,
                                        "Gymassistant.data     " ,
                                        "Instrument.data       " ,
                                        "Language.data         " ,
                                        "NpcName.data          " ,
                                        "OnLive.data           " ,
                                        "Place.data            " ,
                                        "Setting.data          " ,
                                        "Shop.data             " ,
                                        "SizeReward.data       " ,
                                        "WorkSkill.data        " };
        int isShowTutorial = PlayerPrefs.GetInt("IS_SHOW_TUTORIAL", 0);
    }

    /// <summary>
    /// Each file is handled on its own: a missing source is logged and skipped, and the remaining
    /// files are still copied.
    /// </summary>
    public void CopyFile()
    {
        for (int i = 0; i < excelFile.Count; i++)
        {
            string StreamingPath = Application.streamingAssetsPath + "/" + excelFile[i].Trim();
            string persistentPath = Application.persistentDataPath + "/" + excelFile[i].Trim();
            if (File.Exists(StreamingPath))                                                //如果该来自StreamingAssets文件夹的txt存在,就将它复制到persistentDataPath的路径下
            {
                // Overwrite is true, so a copy left from an earlier run is replaced by the bundled
                // file.
                File.Copy(StreamingPath, persistentPath, true);
            }
            else
            {
                Debug.LogError("Excel文件不存在:" + StreamingPath);
            }
        }
    }
}

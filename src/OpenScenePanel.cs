/*
 * Runs the loading screen: on wake it fetches a remote version file, and if the number on its
 * first line is higher than the version kept in PlayerPrefs it downloads every listed data file
 * into persistentDataPath, then loads GameScene asynchronously. All progress goes through
 * SilderValue, which drives both the slider and the status text. DownloadVersionFile is the single
 * control path. DownLoadAllExcelFile runs inside it and reads the excelFile list that it fills.
 * GetLocalFilePath guards each file write.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OpenScenePanel : UIBase
{
    readonly string mGOContent = "mGOContent";
    readonly string mSliderProcessBar = "mSliderProcessBar";
    readonly string mTextProcess = "mTextProcess";
    readonly string mTextBan = "mTextBan";
    private Slider my_Slider;
    public string downLoadUrl = "https://downloads.example/MuscleData/";
    public static OpenScenePanel Instance { get; set; }
    List<string> excelFile;
    int version = 0;
    bool downLoadError = false;
    /// <summary>
    /// Mirrors the PlayerPrefs "Version" key, and every assignment through this property also
    /// stores the new value.
    /// </summary>
    private int Version
    {
        get { return version; }
        set 
        {
            version = value;
            PlayerPrefs.SetInt("Version",value);
        }
    }
    private float silderValue = 0;
    private float SilderValue
    {
        get { return silderValue; }
        set
        {
            // Rounding to two places keeps the text short: 0.456 becomes 0.46 and shows as 46%.
            // Values from 0.9 up to but not including 1 leave the previous text in place.
            silderValue = (float)System.Math.Round(value, 2);
            my_Slider.value = silderValue;
            if (silderValue < 0.7f)
            {
                _Get<Text>(mTextProcess).text = "加载文件中.." + silderValue * 100 + "%";
            }
            else if (silderValue < 0.9f)
            {
                _Get<Text>(mTextProcess).text = "加载场景中..." + silderValue * 100 + "%";
            }
            else if (silderValue == 1)
            {
                _Get<Text>(mTextProcess).text = "加载完毕即将进入游戏..100%";
            }
        }
    }
    private void Awake()
    {
        Instance = this;
        BindUI();
        my_Slider = _Get<Slider>(mSliderProcessBar);
        // The coroutine runs synchronously only until its first yield inside the download loop, so
        // Version below is read from PlayerPrefs before the coroutine ever compares it.
        StartCoroutine(DownloadVersionFile());
        // On a first run the default -1 is stored back through the setter, so any server version
        // of 0 or more triggers a full download.
        Version = PlayerPrefs.GetInt("Version", -1);
        _Get<Text>(mTextBan).text = "版本号:" + Version;
    }
    private IEnumerator DownloadVersionFile()
    {
        using UnityWebRequest request = UnityWebRequest.Get(downLoadUrl + "Version.txt");
        request.SendWebRequest();
        while (!request.isDone)
        {
            SilderValue = request.downloadProgress;
            yield return 0;
        }
        if (request.isHttpError || request.isNetworkError)
        {
            Debug.LogError("当前的下载发生错误" + request.error);
        }
        else
        {
            if (request.isDone)
            {
                SilderValue = 0.3f;
                //赋值到内存中
                byte[] bytes = request.downloadHandler.data;
                // The first line is the integer server version, and int.Parse throws on anything
                // else. Each later non-empty line is a file name relative to downLoadUrl.
                string[] allLines = Encoding.UTF8.GetString(bytes).Split('\n');
                int sVersion = int.Parse(allLines[0]);
                excelFile = new List<string>();
                for (int i = 1; i < allLines.Length; i++)
                {
                    if (!string.IsNullOrEmpty(allLines[i])) 
                    {
                        excelFile.Add(allLines[i]);
                    }
                }
                Debug.Log("本地版本:" + Version);
                Debug.Log("服务器版本:" + sVersion);
                if (Version < sVersion)
                {
                    Debug.Log("下载所有文件..");
                    yield return DownLoadAllExcelFile();
                    // Version moves to the server number only after DownLoadAllExcelFile has
                    // returned with every file, so a failed file is fetched again next start.
                    if (!downLoadError)
                    {
                        Version = sVersion;
                    }
                }
                else 
                {
                    Debug.Log("已经最新版本");
                }
                SilderValue = 0.5f;
                // This public flag is set once the version check and any downloads are over,
                // before the one-second pause and the scene load.
                LoadFileFinish = true;
                yield return new WaitForSeconds(1f);
                AsyncOperation async = SceneManager.LoadSceneAsync("GameScene");
                // With activation held back, Unity stops the reported progress at 0.9, and that
                // threshold is the signal to show 1 and let the scene switch.
                async.allowSceneActivation = false;
                while (!async.isDone)
                {
                    if (async.progress >= 0.9f)
                    {
                        SilderValue = 1;
                        async.allowSceneActivation = true;
                    }
                    else
                    {
                        // Maps load progress 0–0.9 onto 0.5–0.95, so a progress of 0.6 shows as
                        // 0.8.
                        SilderValue = 0.5f + async.progress / 2;
                    }
                    yield return null;
                }
            }

        }
    }
    [HideInInspector]
    public bool LoadFileFinish;
    /// <summary>
    /// 下载所有文件
    /// </summary>
    /// <returns></returns>
    IEnumerator DownLoadAllExcelFile()
    {
        // Walks the list from its last entry to its first. An entry whose path falls outside
        // persistentDataPath is logged and skipped, and an HTTP or network error ends the whole
        // loop.
        int count = excelFile.Count - 1;
        while (count >= 0)
        {
            string fileName =excelFile[count];
            string localPath = GetLocalFilePath(fileName);
            if (localPath == null)
            {
                Debug.LogError("文件名无效:" + fileName);
                count--;
                continue;
            }
            using UnityWebRequest request = UnityWebRequest.Get(downLoadUrl + fileName);
            request.SendWebRequest();
            while (!request.isDone)
            {
                SilderValue = request.downloadProgress;
                yield return 0;
            }
            if (request.isHttpError || request.isNetworkError)
            {
                Debug.LogError("当前的下载发生错误" + request.error);
                downLoadError = true;
                yield break;
            }
            else
            {
                if (request.isDone)
                {
                    // Each finished file adds 0.4 divided by the list length, which is 0.1 per
                    // file for four files, on top of the value left by that file's own download
                    // progress.
                    SilderValue += 0.4f / excelFile.Count;
                    // Any existing copy is deleted and the file is recreated from the full
                    // response bytes, so no earlier content survives.
                    if (File.Exists(localPath))
                    {
                        File.Delete(localPath);
                    }
                    using (FileStream fileStream = new FileStream(localPath, FileMode.Create))
                    {
                        byte[] bytes = request.downloadHandler.data;
                        fileStream.Write(bytes, 0, bytes.Length);
                        Debug.Log("下载文件:" + fileName + "完成");
                        count--;
                    }
                }
            }
        }
    }
    private static string GetLocalFilePath(string fileName)
    {
        // Trailing separators are trimmed so that appending exactly one separator below gives a
        // single-separator prefix to compare against.
        string basePath = Path.GetFullPath(Application.persistentDataPath)
            .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        string fullPath = Path.GetFullPath(Application.persistentDataPath + "/" + fileName);
        // Only paths strictly inside persistentDataPath pass, so a name such as "../x" resolves
        // above the base and returns null. The comparison is ordinal, which means case differences
        // count.
        if (!fullPath.StartsWith(basePath + Path.DirectorySeparatorChar, System.StringComparison.Ordinal))
        {
            return null;
        }
        return fullPath;
    }
}

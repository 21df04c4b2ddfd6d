/*
 * Gives file path roots that end in a slash: dataPath is set to the persistent data folder in
 * Awake, and ExcelPath is streaming assets in the editor and persistent data otherwise.
 */
using UnityEngine;

public class ApplicationData : MonoBehaviour
{
    private static bool isCopyFile = false;
    /// <summary>
    /// Empty until some ApplicationData instance has run Awake.
    /// </summary>
    public static string dataPath = "";
    public static string ExcelPath
    {
        get
        {
            string path = "";
            if (Application.isEditor)
            {            

                path =   Application.streamingAssetsPath + "/";

            }
            else
            {
                path = Application.persistentDataPath + "/";
            }
            return path;
        }
    }

    // Use this for initialization
    void Awake()
    {
        dataPath = Application.persistentDataPath + "/";
    }

}

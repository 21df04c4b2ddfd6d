/*
 * Keeps a lookup of dress anchor points keyed by GameObject name. Awake builds it once from the
 * inspector list, and other code reaches it through the static Instance.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;
public class DressPointManager : MonoBehaviour
{
    public Transform parent;
    public List<GameObject> dressPoints;
    public Dictionary<string, DressPointInfo> allDressPointDic = new Dictionary<string, DressPointInfo>();
    public Dictionary<string, List<DressPointInfo>> moveJointInfoDic = new Dictionary<string, List<DressPointInfo>>();
    public static DressPointManager Instance
    {
        get;
        set;
    }

    void Awake()
    {
        Instance = this;

        for (int i = 0; i < dressPoints.Count; i++)
        {
            // Each point is keyed by its GameObject name, so two points with the same name make
            // Dictionary.Add throw.
            allDressPointDic.Add(dressPoints[i].name, dressPoints[i].GetComponent<DressPointInfo>());
        }
    }
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Q))
        {
            
        }
    }

    /// <summary>
    /// Adds the suffix only when the key lacks it, so "abc" and "abc_Dress" find the same point; an
    /// unknown key returns null.
    /// </summary>
    public DressPointInfo GetPoint(string key)
    {
        if (!key.Contains("_Dress"))
            key += "_Dress";
        if (allDressPointDic.ContainsKey(key))
        {
            return allDressPointDic[key];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Unlike GetPoint, these getters index the dictionary directly, so they throw
    /// KeyNotFoundException if the fixed key was never registered.
    /// </summary>
    public DressPointInfo GetXiongji()
    {
        return allDressPointDic["shenti_yifu_Dress"];
    }
    public DressPointInfo GetTun()
    {
        return allDressPointDic["kua_yifu_Dress"];
    }

}

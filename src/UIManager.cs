/*
 * Exposes a static Instance set in Awake, so the most recently awoken UIManager is the one other
 * code reaches.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {
    public static UIManager Instance { get ;set; }
    public Dictionary<string, GameObject> uiPanelDic = new Dictionary<string, GameObject>();

    void Awake () {
        UIManager.Instance = this;
	}
    
    public void ShowUI()
    {
    }
}

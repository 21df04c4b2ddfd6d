/*
 * Skill panel that lists locked work skills. Start hides the item template and builds the list.
 * CreateWorkSkillList destroys the old rows and clones the template under the content object for
 * each locked skill, stopping at 10. WorkSkillManager calls it again after a skill is learned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 锻铁界面
/// </summary>
public class WorkSkillPlane : UIBase
{
    public static WorkSkillPlane Instacne { get; set; }

    public List<WorkSkillInfo> itemInfos;
    private readonly string mGOItem = "mGOItem";
    private readonly string mGOContent = "mGOContent";
    void Awake()
    {
        Instacne = this;
        BindUI();
    }


    // Start is called before the first frame update
    void Start()
    {
        _Get<GameObject>(mGOItem).SetActive(false);
        CreateWorkSkillList();
    }

    public void CreateWorkSkillList()
    {
        if (itemInfos.Count > 0)
        {
            for (int i = 0; i < itemInfos.Count; i++)
            {
                Destroy(itemInfos[i].gameObject);
            }
        }
        itemInfos.Clear();

        int count = 0;
        foreach (var workSkillData in WorkSkillManager.Instance.workSkillDataDic.Values)
        {
            if (workSkillData.IsUnLock == 0)
            {
                count++;
                GameObject go = GameObject.Instantiate(_Get<GameObject>(mGOItem), _Get<GameObject>(mGOContent).transform);
                go.SetActive(true);
                go.name = workSkillData.name;
                go.GetComponent<WorkSkillInfo>().InitInfo(workSkillData);
                itemInfos.Add(go.GetComponent<WorkSkillInfo>());

                // Only locked skills count toward the 10-row cap.
                if (count >= 10)
                {
                    break;
                }
            }

        }
        UpdateAllState();

    }

    /// <summary>
    /// Refreshes the learn or locked buttons on rows still locked; WorkSkillManager.CheckRedPoint
    /// also calls it while the panel is shown.
    /// </summary>
    public void UpdateAllState()
    {
        for (int i = 0; i < itemInfos.Count; i++)
        {
            if (itemInfos[i].data.IsUnLock == 0)
            {
               itemInfos[i].UpdateButtonState();
            }
        }

    }
}

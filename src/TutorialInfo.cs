/*
 * One tutorial step: Show moves and resizes a button onto a target rect, plays a named hand
 * animation on it, and rewires the button so that one click runs the step's action and sets
 * isDone, which the caller polls.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialInfo
{
    public bool isDone = false;

    RectTransform m_startPos;
    Button m_button;
    Animation m_hand;
    string m_animationName;
    System.Action m_action;

    public TutorialInfo(RectTransform startPos, System.Action action,  Button button, string animationName)
    {
        m_startPos = startPos;
        m_button = button;
        m_animationName = animationName;
        m_action = action;
        // The button needs a child named "Hand" with an Animation component; without it, Find
        // returns null and the constructor throws.
        m_hand = m_button.transform.Find("Hand").GetComponent<Animation>();
    }

    public void Show()
    {
        isDone = false;
        // Listeners are cleared first because several steps can reuse one button, and an earlier
        // step's action must not fire again.
        m_button.onClick.RemoveAllListeners();
        m_button.onClick.AddListener(() => {
            if(m_action!=null)
                m_action();
            isDone = true;
        });
        m_hand.Play(m_animationName);
        m_button.GetComponent<RectTransform>().sizeDelta = m_startPos.sizeDelta;
        m_button.transform.position = m_startPos.transform.position;
    }
}

/*
 * On Awake, replaces a Text's content with the localized string for languageID, once only; without
 * an ID the text stays as it is.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextLanguage : MonoBehaviour
{
    public string languageID = "";
    private void Awake()
    {
        Text text = GetComponent<Text>();
        if (text != null && !string.IsNullOrEmpty(languageID))
        {
            text.text = Language.GetLanguage(languageID);
        }
    }
}

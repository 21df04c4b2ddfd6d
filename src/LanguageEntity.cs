/*
 * One Language row: the text key LANGUAGE_ID and its LANGUAGE_VALUE.
 */
using UnityEngine;

public class LanguageEntity : AbstractEntity
{
    public string LANGUAGE_ID { get; set; }
    public string LANGUAGE_VALUE { get; set; }
}

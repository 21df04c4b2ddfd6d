/*
 * Reads each Language table row into a LanguageEntity that pairs a text key with its text value;
 * both are copied from the current row as they stand.
 */
using UnityEngine;

public class LanguageDBModel : AbstractDBModel<LanguageDBModel,LanguageEntity> {
    protected override string FileName => "Language.data";

    protected override LanguageEntity MakeEntity(GameDataTableParser parse)
    {
        var entity = new LanguageEntity();
        entity.ID = StringUtil.ToInt(parse.GetFieldValue("ID"));
        entity.LANGUAGE_ID = parse.GetFieldValue("LANGUAGE_ID");
        entity.LANGUAGE_VALUE = parse.GetFieldValue("LANGUAGE_VALUE");
        return entity;
    }
}

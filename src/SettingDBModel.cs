/*
 * Reads each Setting table row into a SettingEntity; only ID is converted, and TypeName with its
 * three values stay text for callers to interpret.
 */
using UnityEngine;

public class SettingDBModel : AbstractDBModel<SettingDBModel,SettingEntity> {
    protected override string FileName => "Setting.data";

    protected override SettingEntity MakeEntity(GameDataTableParser parse)
    {
        var entity = new SettingEntity();
        entity.ID = StringUtil.ToInt(parse.GetFieldValue("ID"));
        entity.TypeName = parse.GetFieldValue("TypeName");
        entity.Value1 = parse.GetFieldValue("Value1");
        entity.Value2 = parse.GetFieldValue("Value2");
        entity.Value3 = parse.GetFieldValue("Value3");
        return entity;
    }
}

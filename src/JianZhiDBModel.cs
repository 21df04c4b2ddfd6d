/*
 * Builds a JianZhiEntity for each JianZhi table row, taking the three labels as text and the two
 * rewards as whole numbers.
 */
using UnityEngine;

public class JianZhiDBModel : AbstractDBModel<JianZhiDBModel,JianZhiEntity> {
    protected override string FileName => "JianZhi.data";

    protected override JianZhiEntity MakeEntity(GameDataTableParser parse)
    {
        var entity = new JianZhiEntity();
        // The header must name this column exactly "ID", because the lookup is case-sensitive.
        entity.ID = StringUtil.ToInt(parse.GetFieldValue("ID"));
        entity.Label1 = parse.GetFieldValue("Label1");
        entity.Label2 = parse.GetFieldValue("Label2");
        entity.Label3 = parse.GetFieldValue("Label3");
        entity.Reward1 = StringUtil.ToInt(parse.GetFieldValue("Reward1"));
        entity.Reward2 = StringUtil.ToInt(parse.GetFieldValue("Reward2"));
        return entity;
    }
}

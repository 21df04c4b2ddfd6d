/*
 * Turns each SizeReward table row into a SizeRewardEntity, reading columns by header name from the
 * parser's current row.
 */
using UnityEngine;

public class SizeRewardDBModel : AbstractDBModel<SizeRewardDBModel,SizeRewardEntity> {
    protected override string FileName => "SizeReward.data";

    protected override SizeRewardEntity MakeEntity(GameDataTableParser parse)
    {
        var entity = new SizeRewardEntity();
        entity.ID = StringUtil.ToInt(parse.GetFieldValue("ID"));
        // Column names here start with a capital letter, and header lookup is case-sensitive, so
        // the table must match them exactly.
        entity.Name = parse.GetFieldValue("Name");
        entity.TargetName = parse.GetFieldValue("TargetName");
        entity.SpriteName = parse.GetFieldValue("SpriteName");
        // The three size fields are fractional, while MoneyReward is a whole number.
        entity.StartSize = StringUtil.ToFloat(parse.GetFieldValue("StartSize"));
        entity.MaxSize = StringUtil.ToFloat(parse.GetFieldValue("MaxSize"));
        entity.EachRewardSize = StringUtil.ToFloat(parse.GetFieldValue("EachRewardSize"));
        entity.MoneyReward = StringUtil.ToInt(parse.GetFieldValue("MoneyReward"));
        return entity;
    }
}

/*
 * Makes a GymassistantEntity from each Gymassistant table row, reading every column by header name
 * from the parser's current row.
 */
using UnityEngine;

public class GymassistantDBModel : AbstractDBModel<GymassistantDBModel,GymassistantEntity> {
    protected override string FileName => "Gymassistant.data";

    protected override GymassistantEntity MakeEntity(GameDataTableParser parse)
    {
        var entity = new GymassistantEntity();
        entity.ID = StringUtil.ToInt(parse.GetFieldValue("ID"));
        // Cells are not trimmed, so spaces around a name in the table reach the entity.
        entity.name = parse.GetFieldValue("name");
        entity.cost = StringUtil.ToInt(parse.GetFieldValue("cost"));
        entity.rewardType = StringUtil.ToInt(parse.GetFieldValue("rewardType"));
        entity.rewardValue = StringUtil.ToInt(parse.GetFieldValue("rewardValue"));
        return entity;
    }
}

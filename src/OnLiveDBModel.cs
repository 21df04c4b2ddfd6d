/*
 * Builds an OnLiveEntity from each OnLive table row, reading each column by header name from the
 * parser's current row.
 */
using UnityEngine;

public class OnLiveDBModel : AbstractDBModel<OnLiveDBModel,OnLiveEntity> {
    protected override string FileName => "OnLive.data";

    protected override OnLiveEntity MakeEntity(GameDataTableParser parse)
    {
        var entity = new OnLiveEntity();
        entity.ID = StringUtil.ToInt(parse.GetFieldValue("ID"));
        entity.name = parse.GetFieldValue("name");
        entity.Pic = parse.GetFieldValue("Pic");
        entity.Per = StringUtil.ToInt(parse.GetFieldValue("Per"));
        // Pic stays text, while Per, minValue and maxValue are converted to whole numbers.
        entity.minValue = StringUtil.ToInt(parse.GetFieldValue("minValue"));
        entity.maxValue = StringUtil.ToInt(parse.GetFieldValue("maxValue"));
        return entity;
    }
}

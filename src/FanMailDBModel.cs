/*
 * Reads each FanMail table row into a FanMailEntity, looking columns up by header name on the
 * parser's current row.
 */
using UnityEngine;

public class FanMailDBModel : AbstractDBModel<FanMailDBModel,FanMailEntity> {
    protected override string FileName => "FanMail.data";

    protected override FanMailEntity MakeEntity(GameDataTableParser parse)
    {
        var entity = new FanMailEntity();
        entity.ID = StringUtil.ToInt(parse.GetFieldValue("ID"));
        entity.name = parse.GetFieldValue("name");
        entity.icon = parse.GetFieldValue("icon");
        entity.buffType = StringUtil.ToInt(parse.GetFieldValue("buffType"));
        entity.upValue = StringUtil.ToInt(parse.GetFieldValue("upValue"));
        // As the last column, this is the first to read as null when a row has fewer tab-separated
        // cells than the header.
        entity.upInstrument = StringUtil.ToInt(parse.GetFieldValue("upInstrument"));
        return entity;
    }
}

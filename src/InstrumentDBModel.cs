/*
 * Converts each Instrument table row into an InstrumentEntity, reading columns by header name from
 * the parser's current row.
 */
using UnityEngine;

public class InstrumentDBModel : AbstractDBModel<InstrumentDBModel,InstrumentEntity> {
    protected override string FileName => "Instrument.data";

    protected override InstrumentEntity MakeEntity(GameDataTableParser parse)
    {
        var entity = new InstrumentEntity();
        entity.ID = StringUtil.ToInt(parse.GetFieldValue("ID"));
        entity.name = parse.GetFieldValue("name");
        entity.des = parse.GetFieldValue("des");
        // power is the only fractional field and goes through StringUtil.ToFloat.
        entity.power = StringUtil.ToFloat(parse.GetFieldValue("power"));
        entity.equipneedlv = StringUtil.ToInt(parse.GetFieldValue("equipneedlv"));
        entity.spriteName = parse.GetFieldValue("spriteName");
        // equipintadd and costMuscle are copied as raw text, without StringUtil conversion.
        entity.equipintadd = parse.GetFieldValue("equipintadd");
        entity.costMuscle = parse.GetFieldValue("costMuscle");
        return entity;
    }
}

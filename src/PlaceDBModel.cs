/*
 * Maps each Place table row onto a PlaceEntity, reading columns by header name from the parser's
 * current row; the fields match ClothesEntity's, except that spriteName stands in place of image
 * and there is no dressType.
 */
using UnityEngine;

public class PlaceDBModel : AbstractDBModel<PlaceDBModel,PlaceEntity> {
    protected override string FileName => "Place.data";

    protected override PlaceEntity MakeEntity(GameDataTableParser parse)
    {
        var entity = new PlaceEntity();
        entity.ID = StringUtil.ToInt(parse.GetFieldValue("ID"));
        entity.name = parse.GetFieldValue("name");
        entity.spriteName = parse.GetFieldValue("spriteName");
        entity.costMoney = StringUtil.ToInt(parse.GetFieldValue("costMoney"));
        entity.methodBuff = StringUtil.ToInt(parse.GetFieldValue("methodBuff"));
        entity.buffType = StringUtil.ToInt(parse.GetFieldValue("buffType"));
        // buffValue alone is fractional and goes through StringUtil.ToFloat.
        entity.buffValue = StringUtil.ToFloat(parse.GetFieldValue("buffValue"));
        return entity;
    }
}

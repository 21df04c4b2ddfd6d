/*
 * Turns each row of the Clothes table into a ClothesEntity, reading every field by its header name
 * from the parser's current row.
 */
using UnityEngine;

public class ClothesDBModel : AbstractDBModel<ClothesDBModel,ClothesEntity> {
    protected override string FileName => "Clothes.data";

    protected override ClothesEntity MakeEntity(GameDataTableParser parse)
    {
        var entity = new ClothesEntity();
        entity.ID = StringUtil.ToInt(parse.GetFieldValue("ID"));
        // Header names must match exactly, case included, and a column missing from the table
        // leaves name null.
        entity.name = parse.GetFieldValue("name");
        // Kept as a number; DressClothesType lists Body, Face and Pants as 0, 1 and 2.
        entity.dressType = StringUtil.ToInt(parse.GetFieldValue("dressType"));
        entity.image = parse.GetFieldValue("image");
        entity.costMoney = StringUtil.ToInt(parse.GetFieldValue("costMoney"));
        entity.methodBuff = StringUtil.ToInt(parse.GetFieldValue("methodBuff"));
        entity.buffType = StringUtil.ToInt(parse.GetFieldValue("buffType"));
        entity.buffValue = StringUtil.ToFloat(parse.GetFieldValue("buffValue"));
        return entity;
    }
}

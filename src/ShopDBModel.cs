/*
 * Builds a ShopEntity from each Shop table row, reading columns by header name from the parser's
 * current row.
 */
using UnityEngine;

public class ShopDBModel : AbstractDBModel<ShopDBModel,ShopEntity> {
    protected override string FileName => "Shop.data";

    protected override ShopEntity MakeEntity(GameDataTableParser parse)
    {
        var entity = new ShopEntity();
        entity.ID = StringUtil.ToInt(parse.GetFieldValue("ID"));
        entity.name = parse.GetFieldValue("name");
        entity.des = parse.GetFieldValue("des");
        // item is kept as text; only ID, costType and costValue are converted to numbers.
        entity.item = parse.GetFieldValue("item");
        entity.image = parse.GetFieldValue("image");
        entity.costType = StringUtil.ToInt(parse.GetFieldValue("costType"));
        entity.costValue = StringUtil.ToInt(parse.GetFieldValue("costValue"));
        return entity;
    }
}

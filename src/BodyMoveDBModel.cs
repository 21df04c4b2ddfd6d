/*
 * Loads body move rows from BodyMove.data through the shared AbstractDBModel, turning each parsed
 * row into a BodyMoveEntity with an ID, name and X/Y move values.
 */
using UnityEngine;

public class BodyMoveDBModel : AbstractDBModel<BodyMoveDBModel,BodyMoveEntity> {
    protected override string FileName => "BodyMove.data";

    protected override BodyMoveEntity MakeEntity(GameDataTableParser parse)
    {
        var entity = new BodyMoveEntity();
        entity.ID = StringUtil.ToInt(parse.GetFieldValue("ID"));
        entity.name = parse.GetFieldValue("name");
        entity.MoveX = StringUtil.ToFloat(parse.GetFieldValue("MoveX"));
        entity.MoveY = StringUtil.ToFloat(parse.GetFieldValue("MoveY"));
        return entity;
    }
}

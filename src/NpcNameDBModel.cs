/*
 * Turns each NpcName table row into an NpcNameEntity holding its ID and name, read by header name
 * from the current row.
 */
using UnityEngine;

public class NpcNameDBModel : AbstractDBModel<NpcNameDBModel,NpcNameEntity> {
    protected override string FileName => "NpcName.data";

    protected override NpcNameEntity MakeEntity(GameDataTableParser parse)
    {
        var entity = new NpcNameEntity();
        entity.ID = StringUtil.ToInt(parse.GetFieldValue("ID"));
        entity.name = parse.GetFieldValue("name");
        return entity;
    }
}

/*
 * Gives the AbstractDBModel base the file name WorkSkill.data and turns each parsed row into a
 * WorkSkillEntity: ID, methodBuff and buffType go through StringUtil.ToInt, buffValue goes through
 * StringUtil.ToFloat, and name, des and costMuscle stay as raw strings.
 */
using UnityEngine;

public class WorkSkillDBModel : AbstractDBModel<WorkSkillDBModel,WorkSkillEntity> {
    protected override string FileName => "WorkSkill.data";

    protected override WorkSkillEntity MakeEntity(GameDataTableParser parse)
    {
        var entity = new WorkSkillEntity();
        entity.ID = StringUtil.ToInt(parse.GetFieldValue("ID"));
        entity.name = parse.GetFieldValue("name");
        entity.des = parse.GetFieldValue("des");
        entity.methodBuff = StringUtil.ToInt(parse.GetFieldValue("methodBuff"));
        entity.buffType = StringUtil.ToInt(parse.GetFieldValue("buffType"));
        entity.buffValue = StringUtil.ToFloat(parse.GetFieldValue("buffValue"));
        entity.costMuscle = parse.GetFieldValue("costMuscle");
        return entity;
    }
}

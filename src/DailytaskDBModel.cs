/*
 * Builds a DailytaskEntity from each row of the Dailytask table, taking each column by its exact
 * header name from the parser's current row.
 */
using UnityEngine;

public class DailytaskDBModel : AbstractDBModel<DailytaskDBModel,DailytaskEntity> {
    protected override string FileName => "Dailytask.data";

    protected override DailytaskEntity MakeEntity(GameDataTableParser parse)
    {
        var entity = new DailytaskEntity();
        entity.ID = StringUtil.ToInt(parse.GetFieldValue("ID"));
        entity.name = parse.GetFieldValue("name");
        entity.des = parse.GetFieldValue("des");
        // Stored as a number; DailyTaskType lists Up_Instrument as 0 and Up_MuscleLevel as 1.
        entity.taskType = StringUtil.ToInt(parse.GetFieldValue("taskType"));
        entity.value1 = StringUtil.ToInt(parse.GetFieldValue("value1"));
        entity.value2 = StringUtil.ToInt(parse.GetFieldValue("value2"));
        entity.reward = StringUtil.ToInt(parse.GetFieldValue("reward"));
        return entity;
    }
}

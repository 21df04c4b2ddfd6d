/*
 * Enums shared by the game's scripts. DailyTaskType and DressClothesType are read from the data
 * tables as numbers (Dailytask.taskType, Clothes.dressType), in the order listed here. BodySize
 * indexes the per-size lists of the body (PlayerSpineConfig.sizeArray, DressPointInfo's lists).
 */
public enum AudioType
{
    OpenUI,
    HideUI
}

public enum TipType
{
    MessageTip,
    ClickAddMuscleTip
}

public enum DailyTaskType
{
    Up_Instrument,
    Up_MuscleLevel
}

public enum DressClothesType
{
    Body,
    Face,
    Pants
}

public enum BodySize
{
    Mini,
    Small,
    Middle,
    Big
}

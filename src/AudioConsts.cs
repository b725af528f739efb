/// <summary>
/// Sound identifiers for the game, grouped into one enum per area: background music, common
/// effects, the start screen and single stages. AudioStageEnums names the groups. Each of its
/// members (BGM, Common, Start, Stage1 and so on) matches one enum here, such as Stage11 with
/// AudioStage11Enums.
/// </summary>
public enum AudioBGMEnums
{
    Common,
    Ending
}

public enum AudioCommonEnums
{
    StageSelect,
    ButtonClick,
    ItemGet,
    BadEnd,
    StageClear,
    RefrigeratorOpen,
    RefrigeratorClose,
    WinodwShelfOpen,
    WinodwShelfClose,
    DoorOpen,
    DoorGacha,
    BrotherAttack
}

public enum AudioStage11Enums
{
    CatJump,
    CatJumpDoorOpen
}

public enum AudioStage12Enums
{
    CrowAttacked,
    Wrench,
    GrillOpen
}

public enum AudioStage13Enums
{
    EatApple,
    BatWood,
    EvleraDrop
}

public enum AudioStage14Enums
{
    MusicBox,
    Mask
}

public enum AudioStage15Enums
{
    WindowFrame,
    JumpIn
}

public enum AudioStage16Enums
{
    Range,
    Burn,
    WindBlow,
    Sun
}

public enum AudioStage17Enums
{
    MirrorRemove,
    Stone,
    Chocorate,
    Mirror1,
    Mirror2,
    Mirror3
}

public enum AudioStage18Enums
{
    CatBig,
    CatThreat,
    CatToEvlera
}

public enum AudioStage19Enums
{
    FrameDrop,
    WallKick
}

public enum AudioStage1Enums
{
    EvleraSlip
}

public enum AudioStage20Enums
{
    Knife,
    Robot,
    SafeBoxOpen
}

public enum AudioStage2Enums
{
    EvleraDigHoll,
    EvleraDropHoll
}

public enum AudioStage4Enums
{
    EatBanana,
    TvSwitch,
    SlideBanana
}

public enum AudioStage5Enums
{
    Cracker,
    FireExtinguisherRemove,
    FireExtinguisherAction
}

public enum AudioStage6Enums
{
    Ranpe,
    MagicRefrect,
    MagicAction
}

public enum AudioStage7Enums
{
    Conch
}

public enum AudioStage8Enums
{
    TakeAway,
    Rappa
}

/// <summary>
/// Members take implicit values counted from zero in declaration order, so Stage4 is 5. Inserting a
/// member here or in any group shifts the numbers of every member after it.
/// </summary>
public enum AudioStageEnums
{
    BGM,
    Common,
    Start,
    Stage1,
    Stage2,
    Stage4,
    Stage5,
    Stage6,
    Stage7,
    Stage8,
    Stage11,
    Stage12,
    Stage13,
    Stage14,
    Stage15,
    Stage16,
    Stage17,
    Stage18,
    Stage19,
    Stage20
}

public enum AudioStartEnums
{
    Chaimu
}

public enum TGTUserType
{
    /// <summary>
    /// 匿名用户
    /// </summary>
    TGTTypeAnonymous,
    /// <summary>
    /// 正常用户
    /// </summary>
    TGTTypeRegistered
}

/// <summary>
/// The default of an unset TGTUserSex field is TGTSexMale, not TGTSexUnknown.
/// </summary>
public enum TGTUserSex
{
    TGTSexMale,
    TGTSexFemale,
    TGTSexUnknown
}

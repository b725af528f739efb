/// <summary>
/// Keys for localized text entries, valued from zero in declaration order.
/// </summary>
public enum LocalizeTextEnums
{
    startText,
    commonPrivacyPoricyText,
    commonItemGetText,
    nextworkErrorText,
    commonItemFullText,
    commonItemLockText,
    commonRecommendText,
    commonRecipitLockText,
    adwErrorText
}

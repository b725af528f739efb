/// <summary>
/// Two callback interfaces for ad events. The first receives show success and failure, completion,
/// click and close; the second receives banner show, close and error. Each method takes one string.
/// </summary>
public interface IGWADSDKCallback
{
    void onShowSuccessCallback(string pStr);

    void onShowFailedCallback(string pStr);

    void onADCompleteCallback(string pStr);

    void onADClickCallback(string pStr);

    void onADCloseCallback(string pStr);
}

public interface IGWADSDKBannerCallback
{
    void onBannerShow(string pStr);

    void onBannerClose(string pStr);

    void onBannerError(string pStr);
}

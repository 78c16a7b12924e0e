// Stand-in for the HL ad/config SDK: remote config answers the caller's default; the interface's review and rating settings stay unset.
/// <summary>Remote config: every key answers the caller's default.</summary>
public static class HLAnalyst
{
    public static int GetIntValue(string key, int defaultValue) { return defaultValue; }
    public static float GetFloatValue(string key, float defaultValue) { return defaultValue; }
}

/// <summary>The SDK's settings: market_reviwed_status 1 means the store review is passed; comment_* drive the rating popup.</summary>
public class HLInterface
{
    public int market_reviwed_status, comment_ctrl_switch;
    public string comment_content, comment_btncancel, comment_btnok, comment_download_link;
}

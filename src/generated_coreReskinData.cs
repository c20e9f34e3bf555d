/// <summary>
/// The ad and promo ids this build was made with; these are placeholders, not real keys.
/// </summary>
public static class generated_coreReskinData
{
    public static string GoogleAdsAppId = "ca-app-pub-0000000000000000~0000000000";
    public static string GoogleAdUnitInterAndroid = "ca-app-pub-0000000000000000/0000000001";
    public static string GoogleAdUnitBannerAndroid = "ca-app-pub-0000000000000000/0000000002";
    public static string CPGameFactory = "memory_cards";
}

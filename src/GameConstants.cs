/// <summary>
/// Keys and ad unit IDs for Flurry and AdMob.
/// </summary>
public static class GameConstants
{
    public static string FLURRY_API_KEY = "YOUR_FLURRY_API_KEY";
    public static string ADMOB_BANNER_ID = "YOUR_ADMOB_BANNER_ID";
    public static string ADMOB_INTERSETITIAL_ID = "YOUR_ADMOB_INTERSTITIAL_ID";
}

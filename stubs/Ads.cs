// Stand-ins for the ad services, which are not rebuilt: Unity Ads (Advertisement) and the game's
// AdMob helper (AdNetwork). Showing an ad prints one line.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady() => true;

        public static void Show() => Console.WriteLine("Ad shown: Unity Ads");
    }
}

public static class AdNetwork
{
    public static void showAdMob() => Console.WriteLine("Ad shown: AdMob");

    // This game's store page, for the rate prompt.
    public static string rateUsLink() => "https://play.google.com/store/apps/details?id=com.example.thisgame";
}

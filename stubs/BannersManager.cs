// Stand-in for the game's banner-ad manager: shows no ads, only prints what it is asked.
using C = System.Console;

public static class BannersManager
{
    public static void Init() => C.WriteLine("BannersManager.Init");
    public static void ShowBanner() => C.WriteLine("BannersManager.ShowBanner");
    public static void RequestAds() => C.WriteLine("BannersManager.RequestAds");
}

// Stand-in for the maker's HeroCraftSDK (core, billing, analytics, games service): not the real
// SDK; it prints what it is asked and keeps what it is sent. Sign-in answers on the next frame, as a service would.
using System.Collections.Generic;
using HeroCraftSDK.Extern.DataTypes;
using C = System.Console;

namespace HeroCraftSDK.Extern.DataTypes
{
    public enum SocialNetworks { GPGS }
    public enum ErrorCodes { NONE, ERROR }
    public enum PurchaseStates { STATE_PURCHASED, STATE_CANCELED }
}

namespace HeroCraftSDK.Tools
{
    public static class Convert
    {
        public static byte[] StringToByteArray(string s) => System.Text.Encoding.UTF8.GetBytes(s);
    }
}

namespace HeroCraftSDK.API
{
    public delegate void TagCB(ErrorCodes e, byte[] tag);

    public static class Core
    {
        static bool init;
        static System.Action<bool> initCb;
        public static bool SDKDraw;
        public static void RegisterInitCallback(System.Action<bool> cb) => initCb = cb;
        public static bool Initialized() => init;

        public static void Initialize(string k, bool a, int b, int c, int d, bool e, bool f)
        {
            init = true;
            initCb?.Invoke(true);
        }
    }

    public static class Products
    {
        public static void SetPurchaseCB(System.Action<int, PurchaseStates, Dictionary<string, string>> cb) => C.WriteLine("Products.SetPurchaseCB");
        public static void RestorePurchases() => C.WriteLine("Products.RestorePurchases: unpaid, nothing restored");
    }

    public static class Analytics
    {
        public static void Track(string name, string p) => C.WriteLine("Analytics: " + name + " (" + p + ")");
    }

    public static class Profile
    {
        public static void Create(string name) => C.WriteLine("Profile.Create: " + name);
    }

    public static class SocialNetwork
    {
        public class Score
        {
            public string Name;
            public int Position;
            public bool User;
        }

        static bool logined;
        static TagCB loginCb, showCb;
        static System.Action<ErrorCodes, Dictionary<int, int>, byte[]> syncCb;
        static System.Action<ErrorCodes, Score[], byte[]> scoresCb;
        static Dictionary<int, int> held = new Dictionary<int, int>();
        public static bool NetworkSupported(SocialNetworks n) => true;
        public static bool Logined(SocialNetworks n) => logined;
        public static void SetLoginCB(TagCB cb) => loginCb = cb;
        public static void SetShowAchievementsCB(TagCB cb) => showCb = cb;
        public static void SetSyncAchievementsCB(System.Action<ErrorCodes, Dictionary<int, int>, byte[]> cb) => syncCb = cb;
        public static void SetGetScoresCB(System.Action<ErrorCodes, Score[], byte[]> cb) => scoresCb = cb;

        public static void Login(SocialNetworks n, byte[] tag)
        {
            C.WriteLine("SocialNetwork.Login: " + n);
            UnityEngine.Engine.nextFrame.Add(() =>
            {
                logined = true;
                loginCb?.Invoke(ErrorCodes.NONE, tag);
            });
        }

        public static void SyncAchievements(SocialNetworks n, Dictionary<int, int> p, byte[] tag)
        {
            C.WriteLine("SocialNetwork.SyncAchievements: " + string.Join(" ", p));
            foreach (var kv in p)
                held[kv.Key] = System.Math.Max(kv.Value, held.GetValueOrDefault(kv.Key, kv.Value));
            syncCb?.Invoke(ErrorCodes.NONE, new Dictionary<int, int>(held), tag);
        }

        public static void ShowAchievements(SocialNetworks n, byte[] tag)
        {
            C.WriteLine("SocialNetwork.ShowAchievements: " + string.Join(" ", held));
            showCb?.Invoke(ErrorCodes.NONE, tag);
        }

        public static void GetScores(int a, SocialNetworks n, int b, int count, int c, int d, byte[] tag)
        {
            Score[] got = new Score[0]; // nothing here submits a score, so the service holds none
            C.WriteLine("SocialNetwork.GetScores: " + got.Length + " of " + count);
            scoresCb?.Invoke(ErrorCodes.NONE, got, tag);
        }
    }
}

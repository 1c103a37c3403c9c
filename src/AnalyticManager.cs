/*
 * Builds comma-separated key=value strings for level starts, wins and losses and passes them, with
 * an event name, to HeroCraftSDK.API.Analytics.Track through the Analytics wrapper. Each level
 * event carries an InetExist flag of 1 or 0 read from Internet.inetExist. Purchases take a
 * separate route: MoneyForMat turns the price string into an amount and a currency, and MATSDK
 * receives a single-item Purchase event. All members are static, and Init does nothing, so no
 * setup call is needed first.
 */
using HeroCraftSDK.API;
using Herocraft.Utils.MoneyFormat;

public class AnalyticManager
{
    private const string ANDROID_API_KEY = "YOUR_ANDROID_API_KEY";
    private const string IOS_API_KEY = "YOUR_IOS_API_KEY";

    public AnalyticManager()
    {
    }

    public static void Init()
    {
    }

    public static void Analytics(string eventName, string eventParams)
    {
        HeroCraftSDK.API.Analytics.Track(eventName, eventParams);
    }
    
    
    public static void MatPurchaseEvent(string productID, string bugPrice)
    {
        // Any exception here, such as a price string that double.Parse rejects, is caught and
        // dropped, so that purchase is simply not reported.
        try
        {
            double? revenue = double.Parse(MoneyForMat.GetValue(bugPrice));
            string currency = MoneyForMat.GetDescription();
            MATSDK.MATBinding.MeasureEvent(new MATSDK.MATEvent()
            {
                name = "Purchase",
                eventItems = new MATSDK.MATItem[] { new MATSDK.MATItem(productID)
                {
                    // The one item has quantity 1, so its unit price, item revenue and event
                    // revenue all carry the same parsed amount.
                    unitPrice = revenue,
                    revenue = revenue,
                    quantity = 1
                } },
                revenue = revenue,
                quantity = 1,
                currencyCode = currency,
            });
        }
        catch (System.Exception)
        {

        }
    }
    
    public static string GetLevelStr(int level)
    {
        var levelStr = level.ToString();
        // Pads single-digit levels to two characters: 7 becomes "07", while 12 stays "12".
        if(level < 10)
            levelStr = "0" + levelStr;
        return levelStr;
    }

    public static void LevelStartAnalytics(int levelNum, int place)
    {                
        var levelStr = GetLevelStr(levelNum);
        string parameters = "InetExist=" + (Internet.inetExist ? 1 : 0);
        // Place 0 puts the padded level under Level and zeros every replay field. Any other place
        // reports Level=0 and puts the level under Level_replay and under the medal field for
        // place 1, 2 or 3. For example, level 5 at place 2 gives
        // Level_replay=05,Level_replay_silver=05.
        if (place == 0)
        {
            parameters += ",Level=" + levelStr;
            parameters += ",Level_replay=0,Level_replay_gold=0,Level_replay_silver=0,Level_replay_bronze=0";
        }
        else
        {
            parameters += ",Level=0";
            parameters += ",Level_replay=" + levelStr;
            parameters += ",Level_replay_gold=" + (place == 1 ? levelStr : "0");
            parameters += ",Level_replay_silver=" + (place == 2 ? levelStr : "0");
            parameters += ",Level_replay_bronze=" + (place == 3 ? levelStr : "0");
        }
        Analytics("Level_Start", parameters);
    }

    public static void LevelWinAnalytics(string level, bool isNewOpenLevel, int place, int failCounter, int time)
    {
        string parameters = "InetExist=" + (Internet.inetExist ? 1 : 0);
        if (isNewOpenLevel)
        {
            parameters += ",Level=" + level + ",Level_replay=0";
            Analytics("Level_Win", "Level=" + level);
        }
        else
        {
            parameters += ",Level=0,Level_replay=" + level;
            Analytics("Level_Win_Replay", "Level_replay=" + level);
        }

        // Any place other than 1 or 2, including 0, is reported as bronze.
        if(place == 1)
            Analytics("Level_Result_Gold", parameters);
        else if(place == 2)
            Analytics("Level_Result_Silver", parameters);
        else
            Analytics("Level_Result_Bronze", parameters);

        if (isNewOpenLevel)
        {
            // At most one time bucket gets the level and the rest get 0. A time of 4 lands in
            // Level_5min, and a negative time fills no bucket.
            Analytics("Level_Win_Time", "Level_1min=" + ((time <= 1 && time >= 0) ? level : "0") + ",Level_2min=" + ((time <= 2 && time > 1) ? level : "0") + ",Level_3min=" + ((time <= 3 && time > 2) ? level : "0") + ",Level_5min=" + ((time <= 5 && time > 3) ? level : "0") + ",Level_7min=" + ((time <= 7 && time > 5) ? level : "0") + ",Level_10min=" + ((time <= 10 && time > 7) ? level : "0") + ",Level_15min=" + ((time <= 15 && time > 10) ? level : "0") + ",Level_20min=" + ((time <= 20 && time > 15) ? level : "0") + ",Level_30min=" + ((time <= 30 && time > 20) ? level : "0") + ",Level_more30min=" + ((time > 30) ? level : "0"));
            Analytics("Level_Win_Try", "Level_try1=" + ((failCounter == 0) ? level : "0") + ",Level_try2=" + ((failCounter == 1) ? level : "0") + ",Level_try3=" + ((failCounter == 2) ? level : "0") + ",Level_try4=" + ((failCounter == 3) ? level : "0") + ",Level_try5=" + ((failCounter == 4) ? level : "0") + ",Level_try7=" + ((failCounter <= 6 && failCounter > 4) ? level : "0") + ",Level_try10=" + ((failCounter <= 9 && failCounter > 6) ? level : "0") + ",Level_try15=" + ((failCounter <= 14 && failCounter > 9) ? level : "0") + ",Level_try20=" + ((failCounter <= 19 && failCounter > 14) ? level : "0") + ",Level_try20more=" + ((failCounter > 19) ? level : "0"));
        }
    }

    public static void LevelFailAnalytics(string level, bool isNewOpenLevel)
    {
        if (isNewOpenLevel)
        {
            Analytics("Level_Lose", "Level=" + level + ",InetExist=" + (Internet.inetExist ? 1 : 0));
        }
        else
        {
            Analytics("Level_Lose_Replay", "Level_replay=" + level + ",InetExist=" + (Internet.inetExist ? 1 : 0));
        }
    }
}

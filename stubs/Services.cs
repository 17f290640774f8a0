// Stand-ins for the outside services the game calls, which are not rebuilt: Unity Ads'
// interstitials (Android_Unity_Ads), Google Mobile Ads, the Facebook share and rate
// helper (FBAPI) and Stan's Assets Android Native (Google Play sign-in, leaderboards and
// analytics). Each keeps what it was asked and prints it as one line on standard output.
using System;
using System.Collections.Generic;
using System.Linq;

public static class Android_Unity_Ads
{
    public static int ChaPing_Id;
    public static void ChaPingShow() => Console.WriteLine("Android_Unity_Ads: interstitial " + ChaPing_Id);
}

namespace Facebook.Unity.Example
{
    public class FBAPI
    {
        public static FBAPI instance = new FBAPI();
        public void OnClickShare() => Console.WriteLine("FBAPI: share");
        public void Ratting() => Console.WriteLine("FBAPI: rate app");
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        /// <summary>
        /// Marks the ad loaded at once without sending any request. The Google SDK loads over the
        /// network, and IsLoaded stays false until that finishes or fails.
        /// </summary>
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;
        public void Show()
        {
            loaded = false;
            Console.WriteLine("GoogleMobileAds: interstitial " + adUnitId);
        }
    }

    // Shown, it is watched to the end: its reward event is raised.
    public class RewardBasedVideoAd
    {
        string adUnitId;
        bool loaded;
        public event EventHandler OnAdRewarded;
        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            loaded = true;
        }
        public bool IsLoaded() => loaded;
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("GoogleMobileAds: rewarded video " + adUnitId);
            OnAdRewarded?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace SA.Common.Models
{
    public class Result
    {
        public bool IsSucceeded;
    }
}

namespace SA.Common.Pattern
{
    public abstract class Singleton<T> where T : new()
    {
        static T instance;
        public static T Instance => instance == null ? instance = new T() : instance;
    }
}

public enum GPConnectionState { STATE_UNCONFIGURED, STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

public class GooglePlayConnection : SA.Common.Pattern.Singleton<GooglePlayConnection>
{
    public static GPConnectionState State = GPConnectionState.STATE_DISCONNECTED;

    /// <summary>
    /// Switches to connected at once and always reports success. A real Google Play sign-in is
    /// asynchronous and can fail or be cancelled.
    /// </summary>
    public SA.Common.Models.Result Connect()
    {
        State = GPConnectionState.STATE_CONNECTED;
        Console.WriteLine("GooglePlay: signed in");
        return new SA.Common.Models.Result { IsSucceeded = true };
    }
}

public class GooglePlayManager : SA.Common.Pattern.Singleton<GooglePlayManager>
{
    readonly Dictionary<string, long> best = new Dictionary<string, long>();

    public void SubmitScoreById(string leaderboardId, long score)
    {
        if (!best.TryGetValue(leaderboardId, out var old) || score > old) best[leaderboardId] = score;
        Console.WriteLine("GooglePlay: score " + score + " submitted to " + leaderboardId);
    }

    public void ShowLeaderBoardsUI() =>
        Console.WriteLine("GooglePlay: leaderboards " + string.Join(", ", best.Select(p => p.Key + " " + p.Value)));
}

public class AndroidGoogleAnalytics
{
    public static AndroidGoogleAnalytics instance = new AndroidGoogleAnalytics();
    public void SendView(string name) => Console.WriteLine("GoogleAnalytics: view " + name);
}

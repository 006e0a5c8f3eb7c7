// Stand-in for the mobile ads SDK: no network or video; a load succeeds at once and a shown video counts as watched.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) => Console.WriteLine("Ads: initialized");
    }

    public class AdRequest
    {
        public class Builder { public AdRequest Build() => new AdRequest(); }
    }

    public class AdSize { public static readonly AdSize SmartBanner = new AdSize(); }
    public enum AdPosition { Top, Bottom }

    public class Reward : EventArgs { }

    /// <summary>What every ad of this stand-in does: loads at once, shows when loaded, is used up by showing.</summary>
    public class Ad
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        protected bool loaded;
        readonly string kind;
        protected Ad(string kind) { this.kind = kind; }
        public bool IsLoaded() => loaded;
        public void LoadAd(AdRequest request)
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }
        public virtual void Show()
        {
            if (!loaded) { Console.WriteLine($"Ads: {kind} not loaded"); return; }
            Console.WriteLine($"Ads: {kind} shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            Watched();
            loaded = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
        protected virtual void Watched() { }
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position) : base("banner") { }
        public override void Show() => Console.WriteLine("Ads: banner shown");
        public void Hide() => Console.WriteLine("Ads: banner hidden");
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) : base("interstitial") { }
    }

    public class RewardBasedVideoAd : Ad
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        RewardBasedVideoAd() : base("rewarded video") { }
        public event EventHandler<Reward> OnAdRewarded;
        public void LoadAd(AdRequest request, string adUnitId) => LoadAd(request);
        protected override void Watched() => OnAdRewarded?.Invoke(this, new Reward());
        /// <summary>For the host: no video loaded, as at a fresh start.</summary>
        public static void Reset() => Instance.loaded = false;
    }
}

// Stand-in for the Google Mobile Ads plug-in's ad classes (GoogleMobileAds.Api: RewardBasedVideoAd,
// InterstitialAd, BannerView). No ad is available here: every load raises OnAdFailedToLoad on the
// next frame, so the game takes its own no-ad path. Only a test's call to
// StandInAdClient.SimulateNextLoadSucceeds() makes the next load succeed; that ad opens on Show,
// and on the next frame starts, rewards and closes. Nothing is drawn.
using System;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// The client that every ad class of this stand-in loads and shows through.
    /// </summary>
    public class StandInAdClient : IInterstitialClient
    {
        private static int _loadsToFill;

        private string _adUnitId;
        private bool _loaded;
        private bool _destroyed;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// Stand-in only: the next load of any ad succeeds (once per call).
        /// </summary>
        public static void SimulateNextLoadSucceeds()
        {
            _loadsToFill++;
        }

        public void CreateInterstitialAd(string adUnitId)
        {
            _adUnitId = adUnitId;
            _destroyed = false;
        }

        public void LoadAd(AdRequest request)
        {
            bool fill = _loadsToFill > 0;
            if (fill)
            {
                _loadsToFill--;
            }
            Debug.Log("[Ads] load " + _adUnitId + (fill ? ": simulated ad" : ": no ad available"));
            NextFrame(delegate
            {
                _loaded = fill;
                if (fill)
                {
                    Raise(OnAdLoaded);
                }
                else if (OnAdFailedToLoad != null)
                {
                    OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No fill" });
                }
            });
        }

        public bool IsLoaded()
        {
            return _loaded && !_destroyed;
        }

        public void ShowInterstitial()
        {
            if (!IsLoaded())
            {
                return;
            }
            _loaded = false;
            Debug.Log("[Ads] show " + _adUnitId);
            Raise(OnAdOpening);
            NextFrame(delegate
            {
                Raise(OnAdStarted);
                if (OnAdRewarded != null)
                {
                    OnAdRewarded(this, new Reward { Type = "reward", Amount = 1 });
                }
                Raise(OnAdClosed);
            });
        }

        public void DestroyInterstitial()
        {
            _destroyed = true;
            _loaded = false;
        }

        private void Raise(EventHandler<EventArgs> handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Runs the action at the end of the next player-loop frame, unless the ad was destroyed.
        /// </summary>
        private void NextFrame(Action action)
        {
            PlayerLoop.AtNextFrameEnd(delegate
            {
                if (!_destroyed)
                {
                    action();
                }
            });
        }
    }
}

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The one shared rewarded-video object.
    /// </summary>
    public class RewardBasedVideoAd : StandInAdClient
    {
        private static RewardBasedVideoAd _instance;

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RewardBasedVideoAd();
                }
                return _instance;
            }
        }

        private RewardBasedVideoAd()
        {
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            CreateInterstitialAd(adUnitId);
            LoadAd(request);
        }

        public void Show()
        {
            ShowInterstitial();
        }
    }

    public class InterstitialAd : StandInAdClient
    {
        public InterstitialAd(string adUnitId)
        {
            CreateInterstitialAd(adUnitId);
        }

        public void Show()
        {
            ShowInterstitial();
        }

        public void Destroy()
        {
            DestroyInterstitial();
        }
    }

    /// <summary>
    /// A banner of the given size at the given screen position; Show and Hide draw nothing.
    /// </summary>
    public class BannerView : StandInAdClient
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            CreateInterstitialAd(adUnitId);
        }

        public void Show()
        {
        }

        public void Hide()
        {
        }
    }
}

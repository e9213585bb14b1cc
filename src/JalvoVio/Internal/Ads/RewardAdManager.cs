/*
 * Shows Google Mobile Ads rewarded video through the RewardBasedVideoAd singleton and reports to
 * the caller, once, whether a reward was earned. SDK events only set volatile flags; Update
 * handles one flag per frame, and PerformOnAdRewarded sets isRewarded there. A close either
 * reports true at once or waits 0.8 seconds of real time for a late reward, then schedules a
 * reload 2 seconds later. A failed load retries after 60 seconds, and resuming from a pause forces
 * the close path if no close was seen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static SelbeDor.Transaction;
using GoogleMobileAds.Api;
using UnityEngine;

namespace JalvoVio.Internal.Ads
{
    public class RewardAdManager : MonoBehaviour, IRewardAd
    {
        private Action<bool> adResultCallback;
        /// <summary>
        /// This is set only in PerformOnAdRewarded on the main thread and is reset by each
        /// ShowRewardAd.
        /// </summary>
        private bool isRewarded;
        
        #region EventInvoke
        private volatile bool perform_onAdLoaded;
        private volatile bool perform_onAdFailedToLoad;
        private volatile bool perform_onAdOpening;
        private volatile bool perform_onAdStarted;
        private volatile bool perform_onAdClosed;
        private volatile bool perform_onAdRewarded;
        private volatile bool perform_onAdLeavingApplication;
        #endregion

        /// <summary>
        /// This is true between ShowRewardAd and the first handled close; it guards against a
        /// second close from the resume fallback.
        /// </summary>
        private bool adClosedNotInvoked;

        /// <summary>
        /// The ad unit id is stored by InitializeAndRequest and reused by every LoadAd, including
        /// the retries.
        /// </summary>
        private string id;

        private Coroutine performLoadAdCor;
        
        public bool IsReady
        {
            get { return RewardBasedVideoAd.Instance.IsLoaded(); }
        }

        /// <summary>
        /// The handlers stay on the singleton until OnDestroy removes them.
        /// </summary>
        void Awake()
        {

            RewardBasedVideoAd.Instance.OnAdLoaded += OnAdLoaded;
            RewardBasedVideoAd.Instance.OnAdFailedToLoad += OnAdFailedToLoad;
            RewardBasedVideoAd.Instance.OnAdOpening += OnAdOpening;
            RewardBasedVideoAd.Instance.OnAdStarted += OnAdStarted;
            RewardBasedVideoAd.Instance.OnAdClosed += OnAdClosed;
            RewardBasedVideoAd.Instance.OnAdRewarded += OnAdRewarded;
            RewardBasedVideoAd.Instance.OnAdLeavingApplication += OnAdLeavingApplication;
        }

        void OnDestroy()
        {
            RewardBasedVideoAd.Instance.OnAdLoaded -= OnAdLoaded;
            RewardBasedVideoAd.Instance.OnAdFailedToLoad -= OnAdFailedToLoad;
            RewardBasedVideoAd.Instance.OnAdOpening -= OnAdOpening;
            RewardBasedVideoAd.Instance.OnAdStarted -= OnAdStarted;
            RewardBasedVideoAd.Instance.OnAdClosed -= OnAdClosed;
            RewardBasedVideoAd.Instance.OnAdRewarded -= OnAdRewarded;
            RewardBasedVideoAd.Instance.OnAdLeavingApplication -= OnAdLeavingApplication;
        }
        
        public void InitializeAndRequest(string id)
        {
            this.id = id;
            // This must run before any show, because LoadAd sends id, which is null until it is
            // set here.
            LoadAd();
        }

        void OnApplicationPause(bool paused)
        {
            // The 2.5-second wait gives the SDK's own close event time to arrive after resume
            // before the fallback runs.
            if (!paused && adClosedNotInvoked)
                StartCoroutine(RealTimeInvoke(InvokeCloseIfNeeded, 2.5F));
        }

        void Update()
        {
            if (perform_onAdLoaded)
            {
                perform_onAdLoaded = false;
                PerformOnAdLoaded();
            }
            else if (perform_onAdFailedToLoad)
            {
                perform_onAdFailedToLoad = false;
                PerformOnAdFailedToLoad();
            }
            else if (perform_onAdOpening)
            {
                perform_onAdOpening = false;
                PerformOnAdOpening();
            }
            else if (perform_onAdStarted)
            {
                perform_onAdStarted = false;
                PerformOnAdStarted();
            }
            else if (perform_onAdClosed)
            {
                // Clearing this before PerformOnAdClosed stops a pending resume fallback from
                // closing again.
                adClosedNotInvoked = false;
                perform_onAdClosed = false;
                // Example: if the closed and rewarded flags are both set in one frame, close runs
                // first with isRewarded still false and schedules NotifyResult. The next frame
                // sets isRewarded, so the callback later receives true.
                PerformOnAdClosed();
            }
            else if (perform_onAdRewarded)
            {
                perform_onAdRewarded = false;
                PerformOnAdRewarded();
            }
            else if (perform_onAdLeavingApplication)
            {
                perform_onAdLeavingApplication = false;
                PerformOnAdLeavingApplication();
            }
        }
        
        public void LoadAd()
        {
            RewardBasedVideoAd.Instance.LoadAd(new AdRequest.Builder().Build(), id);
            // Clearing the handle lets the next close schedule another reload. When LoadAd is
            // called from the 60-second retry, the handle may already be null.
            performLoadAdCor = null;
        }
        
        public void ShowRewardAd(String placement, Action<bool> onFinishCallback)
        {
            if (IsReady)
            {
                adResultCallback = onFinishCallback;
                adClosedNotInvoked = true;
                isRewarded = false;
                // When no ad is loaded, nothing is shown and onFinishCallback is never called.
                RewardBasedVideoAd.Instance.Show();
            }
        }

        private void NotifyResult()
        {
            if (adResultCallback != null)
            {
                adResultCallback(isRewarded);
                // Clearing the callback makes the result one-shot across the immediate and delayed
                // close paths.
                adResultCallback = null;
            }
        }
        
        private void InvokeCloseIfNeeded()
        {
            if (adClosedNotInvoked)
            {
                adClosedNotInvoked = false;
                PerformOnAdClosed();
            }
        }
        
        IEnumerator RealTimeInvoke(Action func, float duration)
        {
            float t = 0.0F;
            while (t < 1.0F)
            {
                // Unscaled time keeps the wait running with timeScale at 0. For duration 0.8 at 60
                // fps, the wait ends after about 48 frames.
                t += Time.unscaledDeltaTime/duration;
                yield return 0;
            }
            func();
        }
        
        private void PerformOnAdLoaded()
        {
            Debug.Log("Reward: OnAdLoaded");
        }

        private void PerformOnAdFailedToLoad()
        {
            // Each failure schedules its own retry; this retry is not guarded by performLoadAdCor.
            StartCoroutine(RealTimeInvoke(LoadAd, 60F));
            Debug.Log("Reward: OnAdFailedToLoad");
        }

        private void PerformOnAdOpening()
        {
            Debug.Log("Reward: OnAdOpening");
        }

        private void PerformOnAdStarted()
        {
            Debug.Log("Reward: OnAdStarted");
        }

        private void PerformOnAdClosed()
        {
            if (isRewarded && adResultCallback != null)
            {
                adResultCallback(true);
                adResultCallback = null;
            }
            else
            {
                StartCoroutine(RealTimeInvoke(NotifyResult, 0.8F));   
            }
            
            Debug.Log("Reward: OnAdClosed");
            
            // Only one post-close reload is pending at a time.
            if (performLoadAdCor == null)
                performLoadAdCor = StartCoroutine(RealTimeInvoke(LoadAd, 2F));
        }
        
        private void PerformOnAdRewarded()
        {
            // This only records the reward; the close path reports it to the callback.
            isRewarded = true;
            Debug.Log("Reward: OnAdRewarded");
        }
        
        private void PerformOnAdLeavingApplication()
        {
            Debug.Log("Reward: OnAdLeavingApplication");
        }

        #region Event handlers
        
        private void OnAdLoaded(object sender, EventArgs args)
        {
            // The SDK handlers only set flags; all Unity work happens in Update.
            perform_onAdLoaded = true;
        }

        private void OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            perform_onAdFailedToLoad = true;
        }

        private void OnAdOpening(object sender, EventArgs args)
        {
            perform_onAdOpening = true;
        }

        private void OnAdStarted(object sender, EventArgs args)
        {
            perform_onAdStarted = true;
        }

        private void OnAdClosed(object sender, EventArgs args)
        {
            perform_onAdClosed = true;
        }

        private void OnAdRewarded(object sender, Reward reward)
        {
            perform_onAdRewarded = true;
        }

        private void OnAdLeavingApplication(object sender, EventArgs args)
        {
            perform_onAdLeavingApplication = true;
        }
        #endregion
    }
}

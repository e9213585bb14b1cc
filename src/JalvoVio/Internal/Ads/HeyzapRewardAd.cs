/*
 * Shows Heyzap incentivized ads and reports to the caller, once, whether the reward was earned.
 * The SDK listener sets volatile flags and isRewarded, and Update handles one flag per frame. The
 * close path either reports success at once or waits 0.8 seconds of real time so that a late
 * reward result can arrive first. After a close it schedules a refetch, and on resume from a pause
 * it forces the close path if the SDK never reported one.
 */
using System;
using System.Collections;
using SelbeDor;
using static SelbeDor.Transaction;
using Heyzap;
using UnityEngine;

namespace JalvoVio.Internal.Ads
{
    public class HeyzapRewardAd : MonoBehaviour, IRewardAd
    {
        private volatile bool perform_onAdLoaded;
        private volatile bool perform_onAdFailedToLoad;
        private volatile bool perform_onAdOpening;
        private volatile bool perform_onAdStarted;
        private volatile bool perform_onAdClosed;
        private volatile bool perform_onAdRewarded;
        private volatile bool perform_onAdLeavingApplication;

        /// <summary>
        /// This is true from ShowRewardAd until the close path runs, whether that comes from the
        /// SDK or from the resume fallback; it keeps the close from being handled twice.
        /// </summary>
        private bool adClosedNotInvoked;
        
        private Action<bool> adResultCallback;
        private bool isRewarded;
        private Coroutine performLoadAdCor;

        public bool IsReady
        {
            get { return HZIncentivizedAd.IsAvailable(); }
        }

        public void InitializeAndRequest(string id)
        {
            if (id != null)
            {
                // This only logs the mismatch; the listener is set and a fetch starts regardless.
                Debug.LogError("id should be null,because initialized from intersistial sdk");
            }

            HZIncentivizedAd.SetDisplayListener(HeyzapListener);
            HZIncentivizedAd.Fetch();
        }
        
        private void HeyzapListener(string adState, string adTag) {
 
            Debug.Log("HZIncentivizedAd "+adState +" : adTag "+adTag);
 
            if (adState.Equals("show"))
            {
                perform_onAdOpening = true;
            }
            if (adState.Equals("hide")) {
                perform_onAdClosed = true;
            }
            if (adState.Equals("click")) {
                perform_onAdLeavingApplication = true;
            }
 
 
            // A failed display takes the close path, so the caller still gets a result, normally
            // false.
            if (adState.Equals("failed")) {
                perform_onAdClosed = true;      
            }
            if (adState.Equals("available")) {
                perform_onAdLoaded = true;
            }
 
 
            if (adState.Equals("fetch_failed")) {
                //LoadAd again
                perform_onAdFailedToLoad = true;
            }
 
 
            if (adState.Equals("audio_starting")) {
                //do nothing
            }
            if (adState.Equals("audio_finished")) {
                //do nothing
            }
 
            if (adState.Equals("incentivized_result_complete")) {
                // isRewarded is set here directly, not in Update, so a close handled in the same
                // frame already sees the reward.
                isRewarded = true;
                perform_onAdRewarded = true;
            }
 
            if (adState.Equals("incentivized_result_incomplete")) {
                // An incomplete result raises no flag; the close path later reports false.
                isRewarded = false;
            }
        }
        
        public void ShowRewardAd(string placement, Action<bool> onFinishCallback)
        {
            // When no ad is available, nothing is shown and onFinishCallback is never called.
            if (IsReady)
            {
                adResultCallback = onFinishCallback;
                adClosedNotInvoked = true;
                isRewarded = false;
                HZIncentivizedAd.Show();
            }
        }

        void OnApplicationPause(bool paused)
        {
            // On resume, if no close has been handled, the close path runs 1.5 seconds later
            // unless the SDK's hide event arrives first.
            if(!paused && adClosedNotInvoked)
                StartCoroutine(RealTimeInvoke(InvokeCloseIfNeeded, 1.5F));
        }

        IEnumerator RealTimeInvoke(Action func, float duration)
        {
            // Counting unscaled time keeps the wait running even with timeScale at 0. For duration
            // 1.5 at 60 fps, t reaches 1 after about 90 frames.
            float t = 0.0F;
            while (t < 1.0F)
            {
                t += Time.unscaledDeltaTime/duration;
                yield return 0;
            }
            func();
        }

        void Update()
        {
            // One flag is handled per frame in this order, so a close is processed before a reward
            // flag raised in the same frame.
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
                adClosedNotInvoked = false;
                perform_onAdClosed = false;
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

        private void NotifyResult()
        {
            if (adResultCallback != null)
            {
                adResultCallback(isRewarded);
                // Clearing the callback makes the result one-shot: whichever of the close, reward
                // or delayed path runs first reports, and the others find null.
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

        private void LoadAd()
        {
            HZIncentivizedAd.Fetch();
            // Clearing the handle lets the next close schedule another fetch.
            performLoadAdCor = null;
        }
        
        private void PerformOnAdLoaded()
        {
            Debug.Log("RewardHeyzap: OnAdLoaded");
        }

        private void PerformOnAdFailedToLoad()
        {
            // Each failed fetch schedules its own retry 60 seconds of real time later.
            StartCoroutine(RealTimeInvoke(LoadAd, 60F));
            Debug.Log("RewardHeyzap: OnAdFailedToLoad");
        }

        private void PerformOnAdOpening()
        {
            Debug.Log("RewardHeyzap: OnAdOpening");
        }

        private void PerformOnAdStarted()
        {
            Debug.Log("RewardHeyzap: OnAdStarted");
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
                // Example: if the ad closes without a reward, NotifyResult runs 0.8 seconds later
                // and passes false, unless the reward result arrived in the meantime and
                // PerformOnAdRewarded already reported true.
                StartCoroutine(RealTimeInvoke(NotifyResult, 0.8F));
            }
            
            Debug.Log("RewardHeyzap: OnAdClosed");
            
            // Only one delayed fetch is pending at a time.
            if (performLoadAdCor == null)
                performLoadAdCor = StartCoroutine(RealTimeInvoke(LoadAd, 2F));
        }
        
        private void PerformOnAdRewarded()
        {
            if (adResultCallback != null)
            {
                adResultCallback(true);
                adResultCallback = null;
            }
            Debug.Log("RewardHeyzap: OnAdRewarded");
        }
        
        private void PerformOnAdLeavingApplication()
        {
            Debug.Log("RewardHeyzap: OnAdLeavingApplication");
        }
    }
}

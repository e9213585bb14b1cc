/*
 * Serves interstitials through the Heyzap SDK and delegates all banner work to an AdMobObject it
 * adds to the same GameObject. HeyzapEventListener maps the SDK's state strings to volatile flags.
 * Update handles one flag per frame: it sends AdsClosedCallback, retries a failed fetch after 60
 * seconds, or logs click and display events.
 */
using System;
using UnityEngine;
using Heyzap;
using UnityEngine.SceneManagement;

namespace JalvoVio.Internal.Ads
{
    public class HeyzapObject : MonoBehaviour, IAdEvents
    {
        private volatile bool performClose;
        private volatile bool performFetchFailed;
        private volatile bool performClick;
        private volatile bool performShow;
    
        private HeyzapRewardAd rewardedObject;
        
        private AdMobObject admobObject;
        
        #region SDK operations
        
        public void InitSdk(string intersistialId, string bannerId)
        {
            HeyzapAds.Start(intersistialId, 1);
            HZInterstitialAd.SetDisplayListener(HeyzapEventListener);

            // The AdMob helper gets a null interstitial id because this class calls only its
            // banner methods.
            admobObject = gameObject.AddComponent<AdMobObject>();
            admobObject.InitSdk(null, bannerId);
            
            // Each InitSdk call adds another scene handler. In debug builds, the handler opens the
            // mediation test suite whenever a scene whose upper-cased name is GAMESCENE, such as
            // GameScene, loads.
            SceneManager.sceneLoaded += (scene, mode) =>
            {
                if (scene.name.ToUpper().Equals("GAMESCENE"))
                {
                    if (Debug.isDebugBuild)
                    {
                        HeyzapAds.ShowMediationTestSuite();
                    }
                }
            };
        }
        
        void Update()
        {
            // Close is checked first, so when several flags are set together the remaining ones
            // wait for later frames.
            if(performClose)
            {
                performClose = false;
                SendMessage("AdsClosedCallback");
            }
            else if (performFetchFailed)
            {
                // RequestInterstitial fetches only if no ad is available by then.
                Invoke("RequestInterstitial", 60f);
                performFetchFailed = false;
            }
            else if (performClick)
            {
                SelbeDor.Transaction.Interstitial.Clicked.LogEvent();
                performClick = false;
            }
            else if (performShow)
            {
                SelbeDor.Transaction.Interstitial.Displayed.LogEvent();
                performShow = false;
            }

        }

        
        private void HeyzapEventListener(string adState, string adTag)
        {
            Debug.Log("HAYZAP: adstate " + adState + " ;Tag " + adTag);
            
            // Each state string is compared exactly and case-sensitively; unknown states are
            // ignored.
            if (adState.Equals("show"))
            {
                performShow = true;
            }

            if (adState.Equals("hide"))
            {
                performClose= true;
            }
            if (adState.Equals("click"))
            {
                performClick = true; 
            }
            // A failed display raises the same AdsClosedCallback as a normal close.
            if (adState.Equals("failed"))
            {
                performClose = true;
            }
            if (adState.Equals("available"))
            {
                //do nothing
            }
            if (adState.Equals("fetch_failed"))
            {
                performFetchFailed = true;
                //LoadAd again
            }
            if (adState.Equals("audio_starting"))
            {
                //do nothing
            }
            if (adState.Equals("audio_finished"))
            {
                //do nothing
            }
        }

        public void ApplicationQuitRequest()
        {
            // Quits directly, with no delay or ad check.
            Application.Quit();
        }

        #endregion

        #region Interstitial operations
        public bool IsFullScreenAdLoaded()
        {
            return HZInterstitialAd.IsAvailable();
        }

        public void ShowFullscreenAd()
        {
            HZInterstitialAd.Show();
        }

        public void RequestInterstitial()
        {
            if(!IsFullScreenAdLoaded())
                HZInterstitialAd.Fetch();  
        }
        
        #endregion
        
        #region Banner operations
        
        public bool IsBannerLoaded()
        {
            // Banner calls need InitSdk to have run, since admobObject is only created there.
            return admobObject.IsBannerLoaded();
        }
        
        public void ShowBannerAd()
        {
            admobObject.ShowBannerAd();
        }
        
        public void HideBannerAd()
        {
            admobObject.HideBannerAd();
        }
        
        public void RequestBanner()
        {
            admobObject.RequestBanner();
        }
        
        #endregion
    }
}

/*
 * Loads and shows Google Mobile Ads banners and interstitials for the ids set by InitSdk. Each
 * request method builds a fresh ad object, wires its events and starts loading. The event handlers
 * only record what happened in volatile flags. Update, on Unity's main thread, acts on one flag
 * per frame: it logs analytics events, sends AdsClosedCallback or BannerLoaded to this GameObject,
 * or schedules a reload 60 seconds after a failed load.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
using static SelbeDor.Transaction;

namespace JalvoVio.Internal.Ads
{
    public class AdMobObject : MonoBehaviour, IAdEvents
    {
        /// <summary>
        /// The banner load and failure handlers set this flag, and it is cleared whenever a new
        /// banner view is built; IsBannerLoaded reports it.
        /// </summary>
        private volatile bool m_bannerLoaded;
 
        private GoogleMobileAds.Api.InterstitialAd m_interstitial;
        private BannerView m_bannerView;
        
        //interstitial
        private volatile bool m_performCloseIntersistial;
        /// <summary>
        /// Each perform flag is raised by an SDK event handler and cleared by Update once it has
        /// been acted on.
        /// </summary>
        private volatile bool m_performRerequestBanner;
        private volatile bool m_performRerequestInter;
        private volatile bool m_performOpeningInter;
        private volatile bool m_performQuit;
        private volatile bool m_performAdClicked;
        
        //banner
        private volatile bool m_performBannerLoaded;
        private volatile bool m_performBannerClicked;

        private string bannerId;
        private string intersistialId;
        
        /// <summary>
        /// The else-if chain serves one flag per frame, in this order. Flags raised together wait
        /// for later frames, so a close is handled before, for example, a pending banner-loaded
        /// message.
        /// </summary>
        private void Update()
        {
            if(m_performCloseIntersistial)
            {
                // Handlers are detached before Destroy so the discarded ad raises no further
                // flags; the next RequestInterstitial builds a new ad.
                if (m_interstitial != null)
                {
                    m_interstitial.OnAdLoaded -= HandleInterstitialLoaded;
                    m_interstitial.OnAdFailedToLoad -= HandleInterstitialFailedToLoad;
                    m_interstitial.OnAdOpening -= HandleInterstitialOpening;
                    m_interstitial.OnAdClosed -= HandleInterstitialClosed;
                    m_interstitial.OnAdLeavingApplication -= HandleInterstitialLeftApplication;
                    m_interstitial.Destroy();
                    m_interstitial = null;
                }
                
                m_performCloseIntersistial = false;
                // SendMessage reaches every component on this GameObject that has a method with
                // this name.
                SendMessage("AdsClosedCallback");
            }        
            else if (m_performOpeningInter)
            {
                // This is logged from Update rather than from the handler, like every analytics
                // call here.
                Interstitial.Displayed.LogEvent();
                m_performOpeningInter = false;
            }
            else if (m_performBannerClicked)
            {
                Banner.Clicked.LogEvent();
                m_performBannerClicked = false;
            }
            else if (m_performRerequestBanner)
            {
                m_performRerequestBanner = false;
                // Retries the load after 60 seconds; RequestBanner then replaces the failed view.
                Invoke("RequestBanner", 60f);
            }
            else if (m_performRerequestInter)
            {
                m_performRerequestInter = false;
                Invoke("RequestInterstitial", 60f);
            }
            else if(m_performBannerLoaded)
            {
                m_performBannerLoaded = false;
                SendMessage("BannerLoaded");
            }
            else if (m_performAdClicked)
            {
                Interstitial.Clicked.LogEvent();
                m_performAdClicked = false;
            } 
            else if (m_performQuit)
            {
                m_performQuit = false;
                Invoke("Quit", 0.3F);
            }
        }

        /// <summary>
        /// This must run before RequestBanner or RequestInterstitial, which pass these ids to the
        /// ad constructors.
        /// </summary>
        public void InitSdk(string intersistialId, string bannerId)
        {
            this.bannerId = bannerId;
            this.intersistialId = intersistialId;
        }

        public bool IsFullScreenAdLoaded()
        {
            // Returns false until RequestInterstitial has created the ad and the ad has finished
            // loading.
            return m_interstitial != null && m_interstitial.IsLoaded();
        }
        
        public bool IsBannerLoaded()
        {
            return m_bannerLoaded;
        }

        public void ShowBannerAd()
        {
            if (m_bannerView != null)
            {
                // The display event is logged whenever a banner view exists, whether or not it has
                // loaded.
                Banner.Displayed.LogEvent();
                m_bannerView.Show();
            }
        }

        public void HideBannerAd()
        {
            if (m_bannerView != null)
            {
                m_bannerView.Hide();
            }
        }

        public void RequestBanner()
        {
            // Each request destroys any previous view and builds a new one, which also resets
            // m_bannerLoaded to false until the load succeeds.
            InitBannerObject();
            m_bannerView.LoadAd(CreateAdRequest());
            
        }

        public void RequestInterstitial()
        {
            InitInterstitialObject();
            m_interstitial.LoadAd(CreateAdRequest());
        }

        public void ShowFullscreenAd()
        {
            // This requires a prior RequestInterstitial, since m_interstitial is only created
            // there; check IsFullScreenAdLoaded first.
            m_interstitial.Show();
        }

        private void InitInterstitialObject()
        {
            if (m_interstitial != null)
            {
                m_interstitial.OnAdLoaded -= HandleInterstitialLoaded;
                m_interstitial.OnAdFailedToLoad -= HandleInterstitialFailedToLoad;
                m_interstitial.OnAdOpening -= HandleInterstitialOpening;
                m_interstitial.OnAdClosed -= HandleInterstitialClosed;
                m_interstitial.OnAdLeavingApplication -= HandleInterstitialLeftApplication;
                m_interstitial.Destroy();
            }

            m_interstitial = new GoogleMobileAds.Api.InterstitialAd(intersistialId);
            m_interstitial.OnAdLoaded += HandleInterstitialLoaded;
            m_interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
            m_interstitial.OnAdOpening += HandleInterstitialOpening;
            m_interstitial.OnAdClosed += HandleInterstitialClosed;
            m_interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
        }
        
        private void InitBannerObject()
        {
            if (m_bannerView != null)
            {
                m_bannerView.OnAdLoaded -= HandleAdLoaded;
                m_bannerView.OnAdFailedToLoad -= HandleAdFailedToLoad;
                m_bannerView.OnAdOpening -= HandleAdOpened;
                m_bannerView.OnAdClosed -= HandleAdClosed;
                m_bannerView.OnAdLeavingApplication -= HandleAdLeftApplication;
                m_bannerView.Destroy();

            }

            // The banner is placed at the top of the screen with smart-banner sizing.
            m_bannerView = new BannerView(bannerId, AdSize.SmartBanner, AdPosition.Top);
            m_bannerView.OnAdLoaded += HandleAdLoaded;
            m_bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
            m_bannerView.OnAdOpening += HandleAdOpened;
            m_bannerView.OnAdClosed += HandleAdClosed;
            m_bannerView.OnAdLeavingApplication += HandleAdLeftApplication;
            m_bannerLoaded = false;
        }
        
        private AdRequest CreateAdRequest()
        {
            // Each load uses a default request with no extra options.
            return new AdRequest.Builder().Build();
        }
        
        void OnDestroy()
        {
            // Releases both native ad objects when this component is destroyed.
            if (m_bannerView != null)
            {
                m_bannerView.Destroy();
            }
            
            if (m_interstitial != null)
            {
                m_interstitial.Destroy();
            }

            m_bannerView = null;
            m_interstitial = null;
        }
        
        #region Interstitial callback handlers

        public void HandleInterstitialLoaded(object sender, EventArgs args)
        {
            MonoBehaviour.print("HandleInterstitialLoaded event received.");

        }

        public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            // Update turns this into a reload scheduled 60 seconds later.
            m_performRerequestInter = true;
            MonoBehaviour.print("HandleInterstitialFailedToLoad event received with message: "
                                + args.Message);
        }

        public void HandleInterstitialOpening(object sender, EventArgs args)
        {
            m_performOpeningInter = true;
            MonoBehaviour.print("HandleInterstitialOpening event received");
       
        }

        public void HandleInterstitialClosed(object sender, EventArgs args)
        {
            // Update then destroys the shown interstitial and sends AdsClosedCallback; a new
            // interstitial must be requested before the next show.
            m_performCloseIntersistial = true;
            MonoBehaviour.print("HandleInterstitialClosed event received");
        }

        public void HandleInterstitialLeftApplication(object sender, EventArgs args)
        {
            // Leaving the application from an interstitial is counted as a click.
            m_performAdClicked = true;
            MonoBehaviour.print("HandleInterstitialLeftApplication event received");

        }

        #endregion
        
        #region Banner callback handlers

        public void HandleAdLoaded(object sender, EventArgs args)
        {
            MonoBehaviour.print("HandleAdLoaded event received.");
            // m_bannerLoaded answers IsBannerLoaded at once, while m_performBannerLoaded queues
            // the BannerLoaded message for Update.
            m_bannerLoaded = true;
            m_performBannerLoaded = true;
        }

        public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);
            m_bannerLoaded = false;
            m_performRerequestBanner = true;
        }

        public void HandleAdOpened(object sender, EventArgs args)
        {
            MonoBehaviour.print("HandleAdOpened event received");
        }

        void HandleAdClosing(object sender, EventArgs args)
        {
            MonoBehaviour.print("HandleAdClosing event received");
        }

        public void HandleAdClosed(object sender, EventArgs args)
        {
            MonoBehaviour.print("HandleAdClosed event received");
        }

        public void HandleAdLeftApplication(object sender, EventArgs args)
        {
            // Leaving the application from a banner is counted as a banner click.
            m_performBannerClicked = true;
            MonoBehaviour.print("HandleAdLeftApplication event received");
        }

        #endregion

    }
}

/*
 * Decides on entry whether to show an offer or return straight to the start scene, then runs the
 * exit from the offer screen. Awake raises OnEnter and checks the offers manager. A real offer
 * fades out to ShowOffer; a fake offer, or no ready offer, goes through Skip. The next and retry
 * buttons share one fade and record the choice in wasChoosedRetry. At full black an interstitial
 * may play with time frozen before FinishSession runs. At fade end the scene unloads, and on retry
 * a new session starts.
 */
using System.Collections;
using UnityEngine;

public class OffersSceneManager : MonoBehaviour
{
    public bool isFakeOffer;
    /// <summary>
    /// The empty lambda default lets Awake invoke it even when nothing has subscribed.
    /// </summary>
    public static System.Action OnEnter = () => { };   

    [SerializeField]
    Vector2 noOffersAmmountAfterShowed = new Vector2(1, 3);

    [SerializeField]
    OffersManager offersManager;        

    [SerializeField]
    GameObject content;
    
    [SerializeField]
    ButtonSounds buttonSounds;
   
    /// <summary>
    /// Set by the next or retry handler before the exit fade. FinishSession and OnExitFadeEnd both
    /// read it.
    /// </summary>
    bool wasChoosedRetry;
    /// <summary>
    /// Static, so the count survives scene loads; OnDisable adds one each time this component is
    /// disabled.
    /// </summary>
    public static int OffersDisplayedCount = 1;

    void Awake()
    {
        OnEnter();
        if (offersManager.IsAnyOfferReady())
        {
            // A fake offer takes the skip path even when an offer is ready.
            if (isFakeOffer)
                Skip();
            else
                Singleton<GlobalFader>.Instance.FadeOut(ShowOffer, null, 0.3f, 0f);
        }
        else
        {
            Skip();
        }
    }

    void OnDisable()
    {
        OffersDisplayedCount++;
    }

    void ShowOffer()
    {
        PlayerPrefsAdapter.RequiredNoOffersAmount = Mathf.RoundToInt(UnityEngine.Random.Range(noOffersAmmountAfterShowed.x, noOffersAmmountAfterShowed.y));

        StartCoroutine (ShowOfferInNextFrame ());
    }

    IEnumerator ShowOfferInNextFrame ()
    {
        // Waits one frame before showing the offer and activating the content.
        yield return null;
        offersManager.ShowOffer ();
        content.SetActive(true);
    }

    /// <summary>
    /// Each call adds the listeners again, so wiring the same offer twice plays the sound and runs
    /// the exit twice per click.
    /// </summary>
    public void InitExitOfferButton(Offer offer)
    {
        offer.ExitButton.onClick.AddListener(buttonSounds.Play);
        offer.ExitButton.onClick.AddListener(OnNextButtonClick);
    }

    public void OnNextButtonClick()
    {
        wasChoosedRetry = false;
        Singleton<GlobalFader>.Instance.Fade(onFullyBlack:OnFullyBlackExitFade, onEnd:OnExitFadeEnd);
    }

    public void OnRetryButtonClick()
    {
        wasChoosedRetry = true;
        Singleton<GlobalFader>.Instance.Fade(onFullyBlack: OnFullyBlackExitFade, onEnd: OnExitFadeEnd);
    }
    
    void OnFullyBlackExitFade ()
    {      
        // Random.value lies in [0, 1], so a frequency of 0.25 shows an ad on roughly a quarter of
        // exits. A frequency of 0 never shows one.
        bool showInterstitial = UnityEngine.Random.value < GTMParameters.InterstitialAfterStartFrequency;
        if (showInterstitial)
        {            
            // Subscribes before showing so the close event cannot be missed. If ShowInterstitial
            // returns false, the handler is removed and the session finishes at once.
            Singleton<PrefabReferences>.Instance.AdAdapter.OnIntersistialClosed += OnIntersistialClosed;            
            if (Singleton<PrefabReferences>.Instance.AdAdapter.ShowInterstitial())
            {
                // Freezes scaled time while the ad is up; OnIntersistialClosed restores it to 1.
                Time.timeScale = 0;
            }
            else {
                Singleton<PrefabReferences>.Instance.AdAdapter.OnIntersistialClosed -= OnIntersistialClosed;
                FinishSession();        
            }
        }
        else
        {
            FinishSession();
        }
    }

    void OnIntersistialClosed()
    {
        // Unsubscribes first so a later interstitial does not rerun this scene's finish.
        Singleton<PrefabReferences>.Instance.AdAdapter.OnIntersistialClosed -= OnIntersistialClosed;
        Time.timeScale = 1;
        FinishSession();
    }
    void FinishSession ()
    {       
        StartScreenKeysManager.isStartKeysAnimAvailable = true;
        content.SetActive(false);
        GameplayManager.OnSessionEnded();
        Singleton<PrefsDataFacade>.Instance.SaveOrLoadToCloud();

        // Next loads the start scene; retry keeps the game scene and only re-shows its HUD.
        if (!wasChoosedRetry)
            Singleton<SceneLoader>.Instance.LoadSceneAdditive("Scenes/StartGameScene");
        else
            Singleton<PrefabReferences>.Instance.GameSceneManager.SetActiveHUD(true);
    }

    void OnExitFadeEnd()
    {
        // Runs after FinishSession has already run at full black.
        UnloadOffersScene();        
        if (wasChoosedRetry)
        {
            GameplayManager.OnSessionStarted();
            Singleton<GameManager>.Instance.CurrentState = GameManager.GameState.Playing;
        }
    }

    public void Skip()
    {
        content.SetActive(false);
        // ReloadToStartScene is passed as the fade's first callback, the same slot ShowOffer uses
        // in Awake.
        Singleton<GlobalFader>.Instance.FadeOut(ReloadToStartScene, null, 0.5f, 0f);
    }

    private void ReloadToStartScene()
    {        
        StartScreenKeysManager.isStartKeysAnimAvailable = true;
        Singleton<SceneLoader>.Instance.LoadSceneAdditive("Scenes/StartGameScene");

        GameplayManager.OnSessionEnded();
        Singleton<PrefsDataFacade>.Instance.SaveOrLoadToCloud();

        UnloadOffersScene();
    }

    void UnloadOffersScene()
    {
        Singleton<SceneLoader>.Instance.UnloadScene("Scenes/OffersScene");
    }
}

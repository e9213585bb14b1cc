/*
 * Drives the start menu: starting a game, options, store, VIP purchase, rating, leaderboards and
 * achievements. Starting, by button or the Space key, locks the menu and fades it out. At fade
 * start the HUD appears and OnStartButtonClick is raised; at the end a session starts and this
 * scene unloads. Options and store fade to black, then unload this scene and load the target scene
 * additively. While enabled, purchases refresh the key chooser and bring back the tap-to-play
 * prompt.
 */
using UnityEngine;

public class StartGameSceneManager : MonoBehaviour
{
    /// <summary>
    /// Raised in Awake; the empty lambda lets it be invoked with no subscribers.
    /// </summary>
    public static System.Action OnEnter = () => { };

    [SerializeField]
    CanvasGroup content;    

    [SerializeField]
    GameObject tapToPlay;

    [SerializeField]
    GameObject loadingObject;

    [SerializeField]
    KeyChooser keyChooser;
    
    [SerializeField]
    Camera bannerCamera;

    [SerializeField]
    MenuNavigation.ForceSelection gameCenterButton;
    /// <summary>
    /// Raised at fade start, after the HUD has been turned on.
    /// </summary>
    public static System.Action OnStartButtonClick = () => { };

    void Awake()
    {
        OnEnter();
    }

    void OnEnable()
    {
        IAPManager.OnPurchased += RefreshKeys;
    }

    void OnDisable()
    {
        IAPManager.OnPurchased -= RefreshKeys;
    }

    void Update()
    {
        // The Space key runs the same start path as the on-screen button.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            StartButtonClick();
        }
    }

    public void StartButtonClick()
    {        
        if (bannerCamera != null)
            bannerCamera.gameObject.SetActive(false);

        // Stops further menu clicks while the start fade runs.
        content.interactable = false;
        // Fades the content group from 1 to 0, passing a 0.6 s initial wait and a 0.5 s
        // mid-operation wait.
        Singleton<GlobalFader>.Instance.Fade(content, 1, 0, onFadeStart: OnStartGameFadeStart, onEnd: OnStartGameFadeEnd, initialWait: 0.6f, midOperationWait: 0.5f);
    }

    void OnStartGameFadeStart()
    {
        Singleton<PrefabReferences>.Instance.GameSceneManager.SetActiveHUD(true);

        // On TV the tap-to-play prompt is left active.
        if (!TVFilter.IsRunningOnTV())
            tapToPlay.SetActive(false);
           
        OnStartButtonClick();
    }

    void OnStartGameFadeEnd()
    {
        GameplayManager.OnSessionStarted();
        Singleton<SceneLoader>.Instance.UnloadScene("Scenes/StartGameScene");
    }

    public void OnOptionsButtonClick()
    {
        Singleton<GlobalFader>.Instance.Fade(onFullyBlack:OnFullyBlackOptionFade, onEnd:null, outMiddleWait: 0.1f, initialWait: 0f);
    }

    public void OnStoreButtonClick()
    {
        Singleton<GlobalFader>.Instance.Fade(onFullyBlack: OnFullyBlackStoreFade, onEnd: null, outMiddleWait: 0.1f, initialWait: 0f);
    }

    public void OnVIPButtonClick()
    {
        // Hands over the loading indicator for the purchase. The prompt hidden below returns in
        // RefreshKeys when a purchase event fires.
        Singleton<PrefabReferences>.Instance.IAPManager.SetLoadingObject(loadingObject);
        Singleton<PrefabReferences>.Instance.IAPManager.BuyProduct(IAPManager.Products.VipAccount);

        if (!TVFilter.IsRunningOnTV())
            tapToPlay.SetActive(false);
    }

    /// <summary>
    /// Subscribed to IAPManager.OnPurchased only between OnEnable and OnDisable.
    /// </summary>
    void RefreshKeys()
    {
        keyChooser.Refresh();

        if (!TVFilter.IsRunningOnTV())
            tapToPlay.SetActive(true);

    }

    public void RateMe()
    {
        // The flag is saved before the URL is opened.
        PlayerPrefsAdapter.WasRateMeClicked = true;

        Application.OpenURL("com.apple.TVAppStore://itunes.apple.com/us/app/drifty-chase/id1145500015?mt=8");
    }

    public void OnLeaderboardsButtonClick()
    {        
        // Without authentication a login starts instead of the leaderboard UI.
        if (Singleton<JalvoVio.RankingCloudAdapter>.Instance.p_rankingInstance.p_IsAuthenticated)
        {            
            Singleton<JalvoVio.RankingCloudAdapter>.Instance.p_rankingInstance.ShowLeaderboards();            
        }
        else {
            Singleton<JalvoVio.RankingCloudAdapter>.Instance.p_rankingInstance.Login();
        }
    }

    public void OnAchievementsButtonClick()
    {
        if (Singleton<JalvoVio.RankingCloudAdapter>.Instance.p_rankingInstance.p_IsAuthenticated)
        {
            Singleton<JalvoVio.RankingCloudAdapter>.Instance.p_rankingInstance.ShowAchievements();
        }
        else {
            Singleton<JalvoVio.RankingCloudAdapter>.Instance.p_rankingInstance.Login();
        }
    }

    void OnFullyBlackOptionFade()
    {
        // Runs at full black, so the scene swap is hidden by the fade.
        Singleton<SceneLoader>.Instance.UnloadScene("Scenes/StartGameScene");
        Singleton<SceneLoader>.Instance.LoadSceneAdditive("Scenes/OptionsScene");
    }

    void OnFullyBlackStoreFade ()
    {
        // Makes the store open on the car currently selected.
        PlayerPrefsAdapter.CarToSelectOnStoreEnter = PlayerPrefsAdapter.SelectedCar;        
        Singleton<SceneLoader>.Instance.UnloadScene("Scenes/StartGameScene");        
        Singleton<SceneLoader>.Instance.LoadSceneAdditive("Scenes/StoreScene");
    }
}

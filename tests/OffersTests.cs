/*
 * Tests the offers screen that follows the result screen after a game session. Every test calls
 * Enter, which applies remote values, starts the game scenes and clicks Next on the result scene.
 * Each test then checks the loaded scenes, the session end and start counts, the fader alpha, the
 * time scale or logged events. Fields set before Enter change which offers scene gets built.
 */
using System.Reflection;
using JalvoVio;
using UnityEngine;
using Xunit;

public class OffersTests : GameTest
{
    /// <summary>
    /// Incremented by the session handlers that Enter subscribes, so each test can assert how many
    /// sessions ended or started.
    /// </summary>
    int ended, started;
    bool fake;

    OffersSceneManager Enter(params string[] remote)
    {
        Remote(remote);
        GameScenes.Start();
        // The scene is still built by the non-public BuildOffersScene, so its contents stay the
        // same and only isFakeOffer is set on top.
        if (fake)
        {
            var build = typeof(GameScenes).GetMethod("BuildOffersScene", BindingFlags.NonPublic | BindingFlags.Static);
            Engine.AddScene("Scenes/OffersScene", () => { build.Invoke(null, null); Find<OffersSceneManager>().isFakeOffer = true; });
        }
        GameplayManager.OnSessionEnded += () => ended++;
        GameplayManager.OnSessionStarted += () => started++;
        // This swaps the start scene for the result scene, and its Next click leads to the offers
        // scene; Engine.Run(1) lets that transition finish.
        Singleton<SceneLoader>.Instance.UnloadScene("Scenes/StartGameScene");
        Singleton<SceneLoader>.Instance.LoadSceneAdditive("Scenes/ResultScene");
        Find<ResultSceneManager>().OnNextButtonClick();
        Engine.Run(1);
        return Find<OffersSceneManager>();
    }

    /// <summary>
    /// This is the global fader's canvas alpha, where 0 means the screen is not blacked out.
    /// </summary>
    static float Black { get { return Find<GlobalFader>().GetComponent<CanvasGroup>().alpha; } }

    [Fact]
    public void OfferShowsAndExitReturnsToMenu()
    {
        Enter("InterstitialAfterStartFrequency=0");
        Assert.Equal(0f, Black);
        Assert.NotNull(TextOf("VipOffer"));
        Assert.InRange(PlayerPrefsAdapter.RequiredNoOffersAmount, 1, 3);
        Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.Login();
        Find<Offer>().ExitButton.onClick.Invoke();
        Assert.Contains("Audio: ButtonSound plays", Log);
        // At 0.35 s the session has ended but the offers scene is still loaded; one more second
        // removes it.
        Engine.Run(0.35f);
        Assert.Equal(1, ended);
        Assert.Equal(new[] { "Scenes/GameScene", "Scenes/OffersScene", "Scenes/StartGameScene" }, Engine.LoadedScenes);
        Engine.Run(1);
        Assert.Equal(new[] { "Scenes/GameScene", "Scenes/StartGameScene" }, Engine.LoadedScenes);
        Assert.True(PlayerPrefsAdapter.NextCloudLoadTime > System.DateTime.UtcNow);
        Assert.DoesNotContain("Interstitial/Displayed", Log);
    }

    [Fact]
    public void InterstitialPausesUntilClosed()
    {
        var offers = Enter("InterstitialAfterStartFrequency=1", "AdmobHeyzapProb=1");
        float scale = -1;
        // This captures the time scale at the moment the ad closes: 0 proves play was paused, and
        // the later check shows 1 restored.
        Find<AdAdapter>().OnIntersistialClosed += () => scale = Time.timeScale;
        offers.OnNextButtonClick();
        Engine.Run(1);
        Assert.Equal(0f, scale);
        Assert.Contains("GA event: Transaction/Interstitial/Displayed", Log);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, ended);
        Assert.Equal(new[] { "Scenes/GameScene", "Scenes/StartGameScene" }, Engine.LoadedScenes);
    }

    [Fact]
    public void RetryStartsNewSession()
    {
        var offers = Enter("InterstitialAfterStartFrequency=0");
        // Hiding the HUD and switching to the menus state lets the asserts prove that Retry
        // restores both.
        Singleton<PrefabReferences>.Instance.GameSceneManager.SetActiveHUD(false);
        Singleton<GameManager>.Instance.SetGameState(GameManager.GameState.InMenus);
        offers.OnRetryButtonClick();
        Engine.Run(1);
        Assert.Equal(new[] { 1, 1 }, new[] { ended, started });
        Assert.NotNull(TextOf("HudScore"));
        Assert.Equal(GameManager.GameState.Playing, Find<GameManager>().CurrentState);
        Assert.Equal(new[] { "Scenes/GameScene" }, Engine.LoadedScenes);
    }

    [Fact]
    public void NoOfferReadySkipsToMenu()
    {
        // A VIP account gets no offer, so the flow goes straight on to the menu.
        VIP.IsVIPAccount = true;
        Enter();
        Assert.Null(TextOf("VipOffer"));
        Assert.Equal(1, ended);
        Assert.Equal(new[] { "Scenes/GameScene", "Scenes/StartGameScene" }, Engine.LoadedScenes);
    }

    [Fact]
    public void FakeOfferSkipsToMenu()
    {
        fake = true;
        Enter();
        Assert.Null(TextOf("VipOffer"));
        Assert.Equal(1, ended);
        Assert.Equal(new[] { "Scenes/GameScene", "Scenes/StartGameScene" }, Engine.LoadedScenes);
    }
}

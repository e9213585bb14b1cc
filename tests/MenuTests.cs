/*
 * Drives the start menu, store and result screens through their button handlers and keys, then
 * checks the shown texts, loaded scenes and logged events. Menu starts the game and returns the
 * menu manager. Store also sets the selected car, opens the store and waits 2 simulated seconds,
 * so the store shows that car first.
 */
using CarDefinitions;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    static StartGameSceneManager Menu()
    {
        GameScenes.Start();
        return Find<StartGameSceneManager>();
    }

    static StoreManager Store(CarEnum car)
    {
        Menu();
        PlayerPrefsAdapter.SelectedCar = car;
        Find<StartGameSceneManager>().OnStoreButtonClick();
        Engine.Run(2);
        return Find<StoreManager>();
    }

    [Fact]
    public void SpaceFadesMenuOutAndStartsSession()
    {
        var content = Field<CanvasGroup>(Menu(), "content");
        // Space starts the run: 1.2 s later the menu is still fading and loaded beside the game
        // HUD, and a second later it is gone and play has begun.
        Engine.PressKey(KeyCode.Space);
        Engine.Run(1.2f);
        Assert.InRange(content.alpha, 0.1f, 0.9f);
        Assert.Equal("Score 0", TextOf("HudScore"));
        Assert.Contains("Scenes/StartGameScene", Engine.LoadedScenes);
        Engine.Run(1);
        Assert.Equal(0f, content.alpha);
        Assert.DoesNotContain("Scenes/StartGameScene", Engine.LoadedScenes);
        Assert.Equal(GameManager.GameState.Playing, Find<GameManager>().CurrentState);
        Assert.Contains("GA event: PlayerInfo/CheckpointUsage/Car-1st: RunWithoutCheckpoint/0", Log);
    }

    [Fact]
    public void UnpaidVipLeavesMenuUsable()
    {
        var menu = Menu();
        // GameTest leaves purchases unpaid, so the VIP purchase fails without a loading screen and
        // the menu can still start the game.
        menu.OnVIPButtonClick();
        Assert.Contains("purchase of vip_account not paid", Log);
        Assert.Null(TextOf("Loading"));
        Assert.False(VIP.IsVIPAccount);
        menu.StartButtonClick();
        Engine.Run(2);
        Assert.Equal(new[] { "Scenes/GameScene" }, Engine.LoadedScenes);
    }

    [Fact]
    public void SignedOutBoardsClickLogsInFirst()
    {
        var menu = Menu();
        // While signed out, the first click only signs in; the boards are shown on the next click.
        menu.OnLeaderboardsButtonClick();
        Assert.Contains("signed in as local-player", Log);
        Assert.DoesNotContain("leaderboards shown", Log);
        menu.OnLeaderboardsButtonClick();
        menu.OnAchievementsButtonClick();
        Assert.Contains("leaderboards shown", Log);
        Assert.Contains("achievements shown", Log);
        menu.RateMe();
        Assert.True(PlayerPrefsAdapter.WasRateMeClicked);
        Assert.Contains("Open URL: ", Log);
    }

    [Fact]
    public void StoreBuysAndSelectsCar()
    {
        var store = Store(CarEnum.Compact);
        Singleton<PrefsDataFacade>.Instance.AddTotalCash(5000);
        store.ShowNextCar();
        Engine.Run(1);
        // Setting an unbought car keeps the selected one.
        store.SetCar();
        Assert.Equal(CarEnum.Compact, PlayerPrefsAdapter.SelectedCar);
        store.BuyCar(CarEnum.Sedan);
        // The Sedan costs 1000 of the 5000, and cash is shown with a space as thousands separator.
        Assert.Equal("4 000", TextOf("Cash"));
        Assert.Equal("OWNED", TextOf("Price"));
        Assert.Contains("GA event: Economy/CarUnlockTimeWithMenus/Car-2nd/0", Log);
        Assert.Contains("GA event: Economy/CarUnlockTimeInGame/Car-2nd/0", Log);
        store.SetCar();
        Assert.Equal(CarEnum.Sedan, PlayerPrefsAdapter.SelectedCar);
        Assert.True(Field<GameObject[]>(Find<PlayerCarModelAdapter>(), "carModels")[1].activeSelf);
        store.ShowNextCar();
        Engine.Run(1);
        // Unloading the store remembers the car being viewed, here Pickup, for the next visit.
        Singleton<SceneLoader>.Instance.UnloadScene("Scenes/StoreScene");
        Assert.Equal(CarEnum.Pickup, PlayerPrefsAdapter.CarToSelectOnStoreEnter);
    }

    [Fact]
    public void StoreStopsAtEndsAndIgnoresStepsDuringAnimation()
    {
        var store = Store(CarEnum.Sports);
        Assert.Equal("Sports", TextOf("CarName"));
        Assert.False(Find<PageAnimationParts>().CornerButton.gameObject.activeSelf);
        // Sports is the last car, so Next stays on it; two Previous calls within one animation
        // step only once, to Muscle.
        store.ShowNextCar();
        Engine.Run(1);
        Assert.Equal("Sports", TextOf("CarName"));
        store.ShowPreviousCar();
        store.ShowPreviousCar();
        Engine.Run(1);
        Assert.Equal("Muscle", TextOf("CarName"));
        // Four more steps from Muscle pass Pickup and Sedan and stop at Compact, the first car.
        for (int i = 0; i < 4; i++)
        {
            store.ShowPreviousCar();
            Engine.Run(1);
        }
        Assert.Equal("Compact", TextOf("CarName"));
    }

    [Fact]
    public void ShortCashOpensPremiumShop()
    {
        var store = Store(CarEnum.Compact);
        // 999 is short of the Sedan's price, so the premium shop opens and nothing is spent.
        Singleton<PrefsDataFacade>.Instance.AddTotalCash(999);
        store.BuyCar(CarEnum.Sedan);
        Assert.NotNull(TextOf("PremiumShop"));
        Assert.Equal(999, Singleton<PrefsDataFacade>.Instance.GetTotalCash());
        Assert.False(Singleton<PrefsDataFacade>.Instance.IsCarBought(CarEnum.Sedan));
    }

    [Fact]
    public void ResultsShowScoreAndNextGoesToOffers()
    {
        GameScenes.Start();
        Singleton<ScoreCounter>.Instance.CurrentScore = 1234;
        Singleton<ScoreCounter>.Instance.SessionCash = 56;
        Singleton<GameManager>.Instance.SetGameState(GameManager.GameState.Playing);
        Singleton<SceneLoader>.Instance.LoadSceneAdditive("Scenes/ResultScene");
        // One frame is enough for the result scene to show the score and the padded cash count.
        Engine.Frame(0.03f);
        Assert.Equal("# 1234", TextOf("Score"));
        Assert.Equal("&   56", TextOf("Coins"));
        Find<ResultSceneManager>().OnNextButtonClick();
        Engine.Run(0.35f);
        Assert.Equal(GameManager.GameState.InMenus, Find<GameManager>().CurrentState);
        Assert.Contains("Scenes/OffersScene", Engine.LoadedScenes);
        Assert.DoesNotContain("Scenes/ResultScene", Engine.LoadedScenes);
    }
}

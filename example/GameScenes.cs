// What the game's scene files would hold, built with the Engine API: the start (Program) and the
// tests load the same scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using CarDefinitions;
using JalvoVio;
using MenuNavigation;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each Build method creates one scene's objects in code and links their references, and Start
/// registers the builders under scene paths and loads the first two scenes.
/// </summary>
public static class GameScenes
{
    /// <summary>
    /// Registers every scene, loads GameScene and StartGameScene as the player does at launch, and
    /// runs the first frame.
    /// </summary>
    public static void Start()
    {
        // Every scene is registered by path before either load below. OptionsScene gets an empty
        // builder, so it adds nothing.
        Engine.AddScene("Scenes/GameScene", BuildGameScene);
        Engine.AddScene("Scenes/StartGameScene", BuildStartGameScene);
        Engine.AddScene("Scenes/StoreScene", BuildStoreScene);
        Engine.AddScene("Scenes/ResultScene", BuildResultScene);
        Engine.AddScene("Scenes/OffersScene", BuildOffersScene);
        Engine.AddScene("Scenes/OptionsScene", () => { });

        // Single replaces whatever is loaded. StartGameScene then comes in Additive, so the menu
        // sits on top of GameScene while that scene's managers, HUD and player stay loaded.
        SceneManager.LoadScene("Scenes/GameScene", LoadSceneMode.Single);
        SceneManager.LoadScene("Scenes/StartGameScene", LoadSceneMode.Additive);
        // Advances one frame of 1/30 s, about 0.033 s, once both scenes are in.
        Engine.Frame(1f / 30);
    }

    /// <summary>
    /// The parent is set only when one is given, so null leaves the object at the scene root.
    /// Passing active false builds it hidden, as is done for the HUD, popups and per-car models.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null)
            go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Wraps Make and puts a Text holding the given string on the new object. Callers that need the
    /// GameObject take .gameObject from the result.
    /// </summary>
    static Text MakeText(string name, string text, GameObject parent = null, bool active = true)
    {
        Text component = Make(name, parent, active).AddComponent<Text>();
        component.text = text;
        return component;
    }

    /// <summary>
    /// Reads the arguments as time, value pairs: Curve(0, 0, 1, 1) gives keys (0, 0) and (1, 1).
    /// Integer division drops an odd last value, so five numbers make two keys.
    /// </summary>
    static AnimationCurve Curve(params float[] timeValuePairs)
    {
        return new AnimationCurve(Enumerable.Range(0, timeValuePairs.Length / 2)
            .Select(i => new Keyframe(timeValuePairs[2 * i], timeValuePairs[2 * i + 1])).ToArray());
    }

    /// <summary>
    /// One object per car, only the selected one shown.
    /// </summary>
    static GameObject[] CarObjects(string prefix, GameObject parent)
    {
        // Enum.GetNames returns names in value order, so index i holds car i, for example
        // PlayerCarCompact at 0. SetActiveOnly with (int)SelectedCar relies on that order. All
        // five objects start inactive.
        return Enum.GetNames(typeof(CarEnum)).Select(car => Make(prefix + car, parent, false)).ToArray();
    }

    static void BuildGameScene()
    {
        GameObject managers = Make("Managers");
        managers.AddComponent<GameManager>();
        managers.AddComponent<GlobalFader>();
        // GlobalFader requires a CanvasGroup, so adding it on the line above also adds one, and
        // this line depends on that order. Alpha 0 keeps the black overlay clear at launch.
        managers.GetComponent<CanvasGroup>().alpha = 0;
        managers.AddComponent<SceneLoader>();
        managers.AddComponent<ScoreCounter>();
        // PrefabReferences gets the Ads, IAP, GameSceneManager and Player objects made below.
        PrefabReferences references = managers.AddComponent<PrefabReferences>();
        managers.AddComponent<PrefsDataFacade>();
        managers.AddComponent<RankingCloudAdapter>();
        managers.AddComponent<LocalNotificationAdapter>();
        managers.AddComponent<NavigationController>();

        GameObject analytics = Make("Analytics");
        analytics.AddComponent<GoogleAnalyticsV4>();
        analytics.AddComponent<CrossPlatformAnalytics>();
        analytics.AddComponent<GAHelper>();

        // AdAdapter's Awake puts the chosen provider's components on this Ads object, so their
        // callbacks land on it.
        references.AdAdapter = Make("Ads").AddComponent<AdAdapter>();
        GameObject iap = Make("IAP");
        // ProductManager has to be on the same object as IAPManager, whose Store property reads it
        // with GetComponent.
        iap.AddComponent<ProductManager>();
        references.IAPManager = iap.AddComponent<IAPManager>();
        Make("CascadeInternetRequests").AddComponent<CascadeInternetRequests>();

        // The HUD starts hidden with a score of 0 until GameSceneManager.SetActiveHUD turns it on.
        GameObject hud = Make("HUD", null, false);
        MakeText("HudScore", "Score 0", hud);
        references.GameSceneManager = Make("GameSceneManager").AddComponent<GameSceneManager>();
        Engine.SetField(references.GameSceneManager, "hud", hud);

        references.Player = Make("Player");
        // The five car models are children of Player and stay hidden until SetPlayerCarFromPrefs
        // shows the selected one.
        Engine.SetField(references.Player.AddComponent<PlayerCarModelAdapter>(), "carModels", CarObjects("PlayerCar", references.Player));

        GameObject police = Make("PoliceCar");
        // There is one blue light and one red light, each a child object with a Light and a
        // MeshRenderer. Only the renderers go to PoliceLights.
        MeshRenderer[] blue = { PoliceLight("BlueLight", police) };
        MeshRenderer[] red = { PoliceLight("RedLight", police) };
        PoliceLights lights = police.AddComponent<PoliceLights>();
        lights.repeat = true;
        lights.duration = 0.5f;
        Engine.SetField(lights, "blueLights", blue);
        Engine.SetField(lights, "redLights", red);
        // The keys are (0, 0), (0.5, 1) and (1, 0), so alpha reaches full at 0.5 and is back at 0
        // at 1. Loop repeats this past time 1, so time 1.25 reads as 0.25, giving 0.5.
        AnimationCurve flash = Curve(0, 0, 0.5f, 1, 1, 0);
        flash.postWrapMode = WrapMode.Loop;
        Engine.SetField(lights, "alphaCurve", flash);
    }

    /// <summary>
    /// Returns only the renderer; the Light stays on the same child object.
    /// </summary>
    static MeshRenderer PoliceLight(string name, GameObject car)
    {
        GameObject lightObject = Make(name, car);
        lightObject.AddComponent<Light>();
        return lightObject.AddComponent<MeshRenderer>();
    }

    static void BuildStartGameScene()
    {
        GameObject menu = Make("StartMenu");
        // This CanvasGroup is the content handed to StartGameSceneManager below.
        CanvasGroup content = menu.AddComponent<CanvasGroup>();
        MakeText("Title", "DRIVING GAME", menu);
        GameObject tapToPlay = MakeText("TapToPlay", "Press Space to play", menu).gameObject;
        // The loading text starts hidden, beside the visible tap-to-play prompt.
        GameObject loading = MakeText("Loading", "Loading...", menu, false).gameObject;
        KeyChooser keyChooser = Make("Keys", menu).AddComponent<KeyChooser>();
        // One key per car sits under Keys, all hidden until KeyChooser.Refresh shows the selected
        // car's key.
        Engine.SetField(keyChooser, "keys", CarObjects("Key", keyChooser.gameObject));
        // The banner camera sits at the scene root, not under StartMenu.
        Camera bannerCamera = Make("BannerCamera").AddComponent<Camera>();

        StartGameSceneManager manager = menu.AddComponent<StartGameSceneManager>();
        Engine.SetField(manager, "content", content);
        Engine.SetField(manager, "tapToPlay", tapToPlay);
        Engine.SetField(manager, "loadingObject", loading);
        Engine.SetField(manager, "keyChooser", keyChooser);
        Engine.SetField(manager, "bannerCamera", bannerCamera);
        // ForceSelection marks this button as the one TV navigation selects first.
        Engine.SetField(manager, "gameCenterButton", Make("GameCenterButton", menu).AddComponent<ForceSelection>());

        CanvasGroupAlphaAnimation fadeIn = Make("Buttons", menu).AddComponent<CanvasGroupAlphaAnimation>();
        // The buttons' alpha goes from 0 to 1 over curve time 0 to 1.
        Engine.SetField(fadeIn, "alphaCurve", Curve(0, 0, 1, 1));
        ImageAlphaAnimation logo = Make("Logo", menu).AddComponent<ImageAlphaAnimation>();
        logo.gameObject.AddComponent<Image>();
        logo.repeat = true;
        // The logo's alpha goes 0.5, 1, 0.5 over curve time 0 to 1, with repeat set.
        Engine.SetField(logo, "alphaCurve", Curve(0, 0.5f, 0.5f, 1, 1, 0.5f));
        CanvasPositionAnimation slide = Make("Road", menu).AddComponent<CanvasPositionAnimation>();
        slide.delay = 0.2f;
        Engine.SetField(slide, "xAnimation", true);
        // x goes from 0 to 0.5 over curve time 0 to 1, after a delay of 0.2.
        Engine.SetField(slide, "xPosition", Curve(0, 0, 1, 0.5f));
    }

    static void BuildStoreScene()
    {
        GameObject store = Make("Store");
        // The cash, car name and price texts start empty.
        Text cash = MakeText("Cash", "", store);
        GameObject builderObject = Make("StoreBuilder", store);
        StoreBuilder builder = builderObject.AddComponent<StoreBuilder>();
        // StoreItem is a child of StoreBuilder and is the same object given to StoreManager as
        // storeItem.
        GameObject item = Make("StoreItem", builderObject);
        StoreItemVisual visual = item.AddComponent<StoreItemVisual>();
        Engine.SetField(visual, "carName", MakeText("CarName", "", item));
        Engine.SetField(visual, "price", MakeText("Price", "", item));
        PageAnimationParts parts = item.AddComponent<PageAnimationParts>();
        // Calling Deactivate(true) on this corner button hides it.
        parts.CornerButton = Make("CornerButton", item).AddComponent<CornerButton>();

        StoreSceneManager sceneManager = store.AddComponent<StoreSceneManager>();
        // The premium shop popup starts hidden.
        Engine.SetField(sceneManager, "premiumShopPopup", MakeText("PremiumShop", "Not enough cash: get more in the premium shop", store, false).gameObject);
        StorePageAnimation pageAnimation = Make("PageAnimation", store).AddComponent<StorePageAnimation>();
        Engine.SetField(pageAnimation, "pageTurnEffect", Make("PageTurnEffect", pageAnimation.gameObject, false));
        StoreCarModelManager models = Make("CarModels", store).AddComponent<StoreCarModelManager>();
        // The store's per-car models are in CarEnum order and all start hidden.
        Engine.SetField(models, "carModels", CarObjects("StoreCar", models.gameObject));

        StoreManager manager = store.AddComponent<StoreManager>();
        // StoreDB goes on the Store object itself, next to StoreManager.
        Engine.SetField(manager, "storeDB", store.AddComponent<StoreDB>());
        Engine.SetField(manager, "storeBuilder", builder);
        Engine.SetField(manager, "storeSceneManager", sceneManager);
        Engine.SetField(manager, "cashValue", cash);
        Engine.SetField(manager, "pageAnimation", pageAnimation);
        Engine.SetField(manager, "storeItem", item);
        Engine.SetField(manager, "storeCarModelManager", models);
        Engine.SetField(manager, "checkpointButtonsScope", Make("CheckpointButtons", store).AddComponent<StoreItemScope>());
    }

    static void BuildResultScene()
    {
        GameObject result = Make("Results");
        // The score and coins texts are children of Content, which the manager also gets.
        GameObject content = Make("Content", result);
        ResultSceneManager manager = result.AddComponent<ResultSceneManager>();
        Engine.SetField(manager, "score", MakeText("Score", "", content));
        Engine.SetField(manager, "coins", MakeText("Coins", "", content));
        Engine.SetField(manager, "content", content);
    }

    static void BuildOffersScene()
    {
        GameObject offers = Make("Offers");
        // Content and each offer panel start hidden, and a panel only shows once both it and
        // Content are active.
        GameObject content = Make("Content", offers, false);
        OffersManager offersManager = offers.AddComponent<OffersManager>();
        // The list holds one VIP offer, ready while the player is not VIP, with the default weight
        // of 1. The prioritized list is empty.
        Engine.SetField(offersManager, "offersList", new List<IsReadyAble> { MakeOffer("VipOffer", "Become VIP: no ads, all keys", content) });
        Engine.SetField(offersManager, "prioritizedOffersList", new List<IsReadyAble>());
        // The bank offer is built like the VIP one but is kept out of both lists.
        Engine.SetField(offersManager, "appleTVBankOffer", MakeOffer("BankOffer", "Get cash in the bank", content));

        GameObject sound = Make("ButtonSound", offers);
        ButtonSounds buttonSounds = sound.AddComponent<ButtonSounds>();
        // The AudioSource sits on the same ButtonSound object as ButtonSounds.
        Engine.SetField(buttonSounds, "audioSource", sound.AddComponent<AudioSource>());
        // Offer.SetActiveOffer finds this OffersSceneManager by type, so one has to exist in the
        // scene.
        OffersSceneManager manager = offers.AddComponent<OffersSceneManager>();
        Engine.SetField(manager, "offersManager", offersManager);
        Engine.SetField(manager, "content", content);
        Engine.SetField(manager, "buttonSounds", buttonSounds);
    }

    static Offer MakeOffer(string name, string text, GameObject content)
    {
        // The offer panel is the text object itself, built hidden, and SetActiveOffer shows it.
        GameObject panel = MakeText(name, text, content, false).gameObject;
        Offer offer = panel.AddComponent<Offer>();
        // The exit button is a child named after the offer, for example VipOfferExit.
        offer.ExitButton = Make(name + "Exit", panel).AddComponent<Button>();
        Engine.SetField(offer, "panel", panel);
        return offer;
    }
}

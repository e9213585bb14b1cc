using System;
using UnityEngine;

namespace JalvoVio
{
    /// <summary>
    /// The game's side of the platform game services: one client serves both rankings and saved
    /// games, and its events are passed on through the static Actions below.
    /// </summary>
    public class RankingCloudAdapter : Singleton<RankingCloudAdapter>
    {
        public static Action<bool> OnCloudInterfaceInitialized = (success) => { };
        public static Action<bool> OnAuthenticationChanged = (success) => { };
        public static Action<string> OnSavedGameSuccessfullyLoaded = (gameState) => { };
        public static Action OnSavedGameLoadFailed = () => { };
        public static Action<bool> OnSavingGameFinished = (success) => { };
        public static Action<string> OnIOSCloudSaveExternallyUpdated = (gameState) => { };

        // Made with the component, so it is there before any Awake asks for it.
        private readonly GameServicesClient client = new GameServicesClient();

        public GameServicesClient p_rankingInstance { get { return client; } }
        public GameServicesClient p_saveGameInstance { get { return client; } }

        protected override void Awakened()
        {
            base.Awakened();

            // Lambdas read each static Action when the event fires, so later subscribers are reached.
            client.OnAuthenticationChanged += (success) => OnAuthenticationChanged(success);
            client.OnSavedGameLoaded += (gameState) => OnSavedGameSuccessfullyLoaded(gameState);
            client.OnSavedGameLoadFailed += () => OnSavedGameLoadFailed();
            client.OnGameSaved += (success) => OnSavingGameFinished(success);
            client.OnSavedGameExternallyUpdated += (gameState) => OnIOSCloudSaveExternallyUpdated(gameState);
        }

        /// <summary>
        /// Raised in Start, after every Awake has subscribed.
        /// </summary>
        void Start()
        {
            OnCloudInterfaceInitialized(true);
        }
    }
}

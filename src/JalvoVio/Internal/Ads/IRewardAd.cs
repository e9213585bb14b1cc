using System;

namespace JalvoVio.Internal.Ads
{
    /// <summary>
    /// A rewarded video provider (RewardAdManager, HeyzapRewardAd). onFinishCallback is told
    /// whether the player earned the reward.
    /// </summary>
    public interface IRewardAd
    {
        bool IsReady { get; }
        void InitializeAndRequest(string id);
        void ShowRewardAd(string placement, Action<bool> onFinishCallback);
    }
}

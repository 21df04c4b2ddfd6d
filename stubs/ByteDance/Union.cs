// Stand-in for the reward-video ad SDK (ByteDance.Union). No ad is fetched or shown: loading answers on
// a later frame with OnRewardVideoAdLoad and then OnRewardVideoCached, and showing a loaded ad runs
// its interaction listener through show, video complete, reward verified and close.
using UnityEngine;

namespace ByteDance.Union
{
    public enum AdOrientation
    {
        Vertical,
        Horizontal
    }

    public sealed class AdSlot
    {
        public sealed class Builder
        {
            readonly AdSlot slot = new AdSlot();

            /// <summary>
            /// Each setter here ignores its argument, and Build returns a blank slot. In the real
            /// SDK these values pick the ad that is requested and set how it is shown.
            /// </summary>
            public Builder SetCodeId(string codeId) => this;
            public Builder SetSupportDeepLink(bool support) => this;
            public Builder SetImageAcceptedSize(int width, int height) => this;
            public Builder SetUserID(string userId) => this;
            public Builder SetOrientation(AdOrientation orientation) => this;
            public AdSlot Build() => slot;
        }
    }

    public interface IRewardVideoAdListener
    {
        void OnError(int code, string message);
        void OnRewardVideoAdLoad(RewardVideoAd ad);
        void OnExpressRewardVideoAdLoad(ExpressRewardVideoAd ad);
        void OnRewardVideoCached();
    }

    public interface IRewardAdInteractionListener
    {
        void OnAdShow();
        void OnAdVideoBarClick();
        void OnAdClose();
        void OnVideoComplete();
        void OnVideoError();
        void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName);
    }

    public sealed class RewardVideoAd
    {
        IRewardAdInteractionListener listener;

        internal RewardVideoAd() { }

        public bool IsDownloaded { get; set; }

        public void SetRewardAdInteractionListener(IRewardAdInteractionListener listener) => this.listener = listener;

        public void ShowRewardVideoAd()
        {
            if (listener == null) return;
            listener.OnAdShow();
            listener.OnVideoComplete();
            listener.OnRewardVerify(true, 1, "reward");
            listener.OnAdClose();
        }
    }

    public sealed class ExpressRewardVideoAd { }

    public sealed class AdNative
    {
        internal AdNative() { }

        public void LoadRewardVideoAd(AdSlot adSlot, IRewardVideoAdListener listener) =>
            Engine.Later(() =>
            {
                listener.OnRewardVideoAdLoad(new RewardVideoAd());
                listener.OnRewardVideoCached();
            });
    }

    public static class SDK
    {
        public static AdNative CreateAdNative() => new AdNative();

        /// <summary>
        /// This is empty here; the real SDK can ask the user for device permissions.
        /// </summary>
        public static void RequestPermissionIfNecessary() { }
    }
}

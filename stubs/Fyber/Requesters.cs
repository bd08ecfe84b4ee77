// Stand-in for the Fyber ads SDK (namespace FyberPlugin): the banner and rewarded-video requests that
// HandCollide.cs makes. A request is only recorded (static lists a test can read); no ad is shown.
using System.Collections.Generic;

namespace FyberPlugin
{
    public class NetworkBannerSize
    {
        public readonly string network;
        public readonly string name;

        internal NetworkBannerSize(string network, string name)
        {
            this.network = network;
            this.name = name;
        }
    }

    public static class AdMobNetworkBannerSizes
    {
        public static readonly NetworkBannerSize BANNER = new NetworkBannerSize("AdMob", "BANNER");
    }

    public class BannerRequester
    {
        /// <summary>Every banner request made, in order.</summary>
        public static readonly List<BannerRequester> Requested = new List<BannerRequester>();

        public NetworkBannerSize networkSize;

        public static BannerRequester Create() { return new BannerRequester(); }

        public BannerRequester WithNetworkSize(NetworkBannerSize size)
        {
            networkSize = size;
            return this;
        }

        public void Request() { Requested.Add(this); }
    }

    public class RewardedVideoRequester
    {
        /// <summary>Every rewarded-video request made, in order.</summary>
        public static readonly List<RewardedVideoRequester> Requested = new List<RewardedVideoRequester>();

        public bool notifyUserOnCompletion = true;

        public static RewardedVideoRequester Create() { return new RewardedVideoRequester(); }

        public RewardedVideoRequester NotifyUserOnCompletion(bool notify)
        {
            notifyUserOnCompletion = notify;
            return this;
        }

        public void Request() { Requested.Add(this); }
    }
}

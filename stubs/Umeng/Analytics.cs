// Stand-in for Umeng analytics (Umeng): nothing is sent; starting is logged.
namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) =>
            UnityEngine.Debug.Log("Umeng analytics started, app key " + appKey + ", channel " + channelId);
    }
}

// Stand-in for the Umeng analytics SDK (the analytics service is not available here): it prints.
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Debug.Log("[Umeng] start " + appKey + " " + channelId);
        }

        public static void Event(string eventId, string label)
        {
            Debug.Log("[Umeng] event " + eventId + ": " + label);
        }
    }

    public static class GA
    {
        public static void StartLevel(string level)
        {
            Debug.Log("[Umeng] start level " + level);
        }
    }
}

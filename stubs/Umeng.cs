// Stand-in for the analytics SDK (a service that is not rebuilt): it records the events it is given.
using System.Collections.Generic;

namespace Umeng
{
    public class Analytics
    {
        public static string appKey, channelId;
        public static readonly List<string> events = new List<string>();

        public static void StartWithAppKeyAndChannelId(string key, string channel)
        {
            appKey = key;
            channelId = channel;
        }

        public static void Event(string eventId) { events.Add(eventId); }
    }
}

// Stand-in for Umeng analytics: events and the user level are only logged.
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static void Event(string eventId, string label) { Debug.Log("Umeng event " + eventId + ": " + label); }
    }

    public static class GA
    {
        public static void SetUserLevel(int level) { Debug.Log("Umeng user level " + level); }
    }
}

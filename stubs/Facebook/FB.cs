// Stand-in for the analytics SDK: each call prints the event and keeps it for the host to read.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static List<string> Events { get; } = new List<string>();

        public static void Init(Action onInitComplete)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }
        public static void ActivateApp() => Record("ActivateApp");
        /// <summary>
        /// valueToSum and parameters are ignored here, and only the event name is kept; the
        /// Facebook SDK sends all three.
        /// </summary>
        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) => Record(logEvent);
        public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null) =>
            Record($"Purchase {logPurchase} {currency}");
        static void Record(string e)
        {
            Events.Add(e);
            Console.WriteLine("Analytics: " + e);
        }
        public static void Reset() { Events.Clear(); IsInitialized = false; }
    }
}

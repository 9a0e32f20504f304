// Stand-in for Unity Analytics (UnityEngine.Analytics): CustomEvent prints the event and its data.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName)
        {
            CustomEvent(customEventName, null);
        }

        /// <summary>
        /// Returns nothing and sends nothing here, unlike Unity's, which returns an
        /// AnalyticsResult.
        /// </summary>
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string data = eventData == null ? "" : " " + string.Join(", ", eventData.Select(kv => kv.Key + "=" + kv.Value));
            EngineHost.Out.WriteLine("analytics: " + customEventName + data);
        }
    }
}

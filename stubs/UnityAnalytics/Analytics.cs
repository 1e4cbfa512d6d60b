// Stand-in for Unity Analytics (UnityEngine.Analytics): CustomEvent records each event and prints its name and data.
// Stand-in-only, for tests: Analytics.RecordedEvents (read it, or Clear() it).
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok
    }

    public static class Analytics
    {
        public class RecordedEvent
        {
            public string name;
            public IDictionary<string, object> data;
        }

        public static readonly List<RecordedEvent> RecordedEvents = new List<RecordedEvent>();

        public static AnalyticsResult CustomEvent(string customEventName)
        {
            return CustomEvent(customEventName, null);
        }

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            RecordedEvent recorded = new RecordedEvent();
            recorded.name = customEventName;
            recorded.data = eventData != null ? new Dictionary<string, object>(eventData) : new Dictionary<string, object>();
            RecordedEvents.Add(recorded);

            List<string> pairs = new List<string>();
            foreach (KeyValuePair<string, object> pair in recorded.data)
            {
                pairs.Add(pair.Key + "=" + pair.Value);
            }
            Debug.Log("Analytics event: " + customEventName + (pairs.Count > 0 ? " {" + string.Join(", ", pairs) + "}" : ""));
            // This stub always answers Ok. Unity Analytics can answer other results, for example
            // when it is disabled or an event carries too many items.
            return AnalyticsResult.Ok;
        }
    }
}

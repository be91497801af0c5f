/*
 * Implements the Endpoint calls by writing one console line per call instead of sending anything.
 * Each method names the call and hands any payload to Record, which prefixes the endpoint type and
 * appends the payload as JSON with enums written by name. Update and Tick do nothing, so no
 * buffering or timing is involved and calls may arrive in any order.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using UnityEngine;

namespace Garnodor
{
    /// <summary>
    /// Analytics backend (Bigquery): prints every event it is sent.
    /// </summary>
    public class BigqueryEndpoint : Endpoint
    {
        /// <summary>
        /// Virtual so a subclass can change the label that Record prints in brackets.
        /// </summary>
        public virtual EndpointType GetLoggerType() => EndpointType.Bigquery;
        public void Init() => Record("Init");
        public void Save() => Record("Save");
        public void LogStandardEvent(StandardEventType standardEventType, Dictionary<string, object> parameters) => Record(standardEventType.ToString(), parameters);
        public void LogCustomEvent(string eventName, Dictionary<string, object> parameters) => Record("custom " + eventName, parameters);
        public void LogEvent(string eventName, Dictionary<string, object> parameters) => Record(eventName, parameters);
        /// <summary>
        /// Logs the runtime type name of the object, then the whole object serialized.
        /// </summary>
        public void LogEvent(object analyticsEvent) => Record(analyticsEvent.GetType().Name, analyticsEvent);
        public void LogInterstitialShow() => Record("InterstitialShow");
        public void LogRewardVideoStart() => Record("RewardVideoStart");
        public void Pause() => Record("Pause");
        public void Resume() => Record("Resume");
        public void Quit() => Record("Quit");

        public void Update(float deltaTime)
        {
        }

        public void Tick()
        {
        }

        private void Record(string call, object data = null)
        {
            // Example: LogCustomEvent("win", null) prints "[Bigquery] custom win" with nothing
            // after it, while a non-null dictionary is appended after one space.
            Debug.Log($"[{GetLoggerType()}] {call}" + (data == null ? "" : " " + JsonConvert.SerializeObject(data, new StringEnumConverter())));
        }
    }
}

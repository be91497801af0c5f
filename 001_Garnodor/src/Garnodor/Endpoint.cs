/*
 * Contract for an analytics backend: it reports its EndpointType, supports Init and Save, and
 * offers several ways to log events with string-keyed parameters. It also has per-frame Update and
 * Tick calls and Pause, Resume and Quit lifecycle hooks.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Garnodor
{
    public interface Endpoint
    {
        EndpointType GetLoggerType();

        void Init();

        void Save();

        void LogStandardEvent(StandardEventType standardEventType, Dictionary<string, object> parameters);

        void LogCustomEvent(string eventName, Dictionary<string, object> parameters);

        void Update(float deltaTime);

        void LogEvent(string eventName, Dictionary<string, object> parameters);

        void LogEvent(object analyticsEvent);

        void LogInterstitialShow();

        void LogRewardVideoStart();

        void Tick();

        void Pause();

        void Resume();

        void Quit();
    }
}

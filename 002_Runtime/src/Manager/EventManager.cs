/*
 * Static hub for events: raising one calls every delegate combined into OnEvent or OnUIEvent, and
 * does nothing when none is attached. The fields are public, so any code can also overwrite them
 * with =, which drops the existing listeners. CollisionData pairs two GameObjects, and EventKeys
 * holds fixed tutorial key strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Runtime.Manager
{
    /// <summary>
    /// Game and UI events by key; listeners subscribe to the two actions.
    /// </summary>
    public static class EventManager
    {
        public static Action<GameEventType, object> OnEvent;
        public static Action<string, Dictionary<string, object>> OnUIEvent;

        /// <summary>
        /// Listeners run synchronously in subscription order; an exception in one stops the ones
        /// after it.
        /// </summary>
        public static void InvokeEvent(GameEventType gameEventType, object data) => OnEvent?.Invoke(gameEventType, data);

        public static void TriggerUIEvent(string key, Dictionary<string, object> data) => OnUIEvent?.Invoke(key, data);
    }

    public enum GameEventType
    {
        ON_DIE_CLASS
    }

    public class CollisionData
    {
        public GameObject self;
        public GameObject other;

        public CollisionData(GameObject self, GameObject other)
        {
            this.self = self;
            this.other = other;
        }
    }

    public static class EventKeys
    {
        public static class UITutorialKeys
        {
            public const string DisableTutorial = "DisableTutorial";
            public const string TutorialName = "TutorialName";
        }
    }
}

// Stand-in for the local notification services (Unity.Notifications.Android and the iOS scheduler
// Apple.Notifications): print what is scheduled and cancelled; nothing is shown. Android refuses a
// notification sent to a channel that was not registered.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Unity.Notifications.Android
{
    public class AndroidNotification
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public DateTime FireTime { get; set; }
        public TimeSpan? RepeatInterval { get; set; }
    }

    public class AndroidNotificationChannel
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }

    public static class AndroidNotificationCenter
    {
        private static readonly HashSet<string> Channels = new HashSet<string>();

        static AndroidNotificationCenter() => PlayerLoop.Resetting += Channels.Clear;

        public static void RegisterNotificationChannel(AndroidNotificationChannel channel) => Channels.Add(channel.Id);

        /// <summary>
        /// Returns nothing and schedules nothing here, whereas Unity's
        /// AndroidNotificationCenter.SendNotification schedules the notification and returns its
        /// int id.
        /// </summary>
        public static void SendNotification(AndroidNotification notification, string channelId)
        {
            if (!Channels.Contains(channelId))
            {
                Debug.Log($"[Notifications] {channelId}: no such channel, '{notification.Title}' refused");
                return;
            }

            Debug.Log($"[Notifications] {channelId}: '{notification.Title}' at {notification.FireTime}, repeat {notification.RepeatInterval}");
        }

        /// <summary>
        /// Only prints; nothing scheduled is tracked, so nothing is removed.
        /// </summary>
        public static void CancelAllScheduledNotifications()
        {
            Debug.Log("[Notifications] all cancelled");
        }
    }
}

namespace Apple.Notifications
{
    public class TimeIntervalTrigger
    {
        internal readonly DateTime time;
        internal readonly bool repeats;
        internal readonly TimeSpan interval;

        public TimeIntervalTrigger(DateTime time, bool repeats, TimeSpan interval)
        {
            this.time = time;
            this.repeats = repeats;
            this.interval = interval;
        }
    }

    public class SystemNotification
    {
        internal readonly string id, title, body;
        internal readonly int badge;
        internal readonly TimeIntervalTrigger trigger;

        public SystemNotification(string id, string title, string body, int badge, TimeIntervalTrigger trigger)
        {
            this.id = id;
            this.title = title;
            this.body = body;
            this.badge = badge;
            this.trigger = trigger;
        }
    }

    public static class Scheduler
    {
        public static void ScheduleLocalNotification(SystemNotification notification)
        {
            Debug.Log($"[Notifications] {notification.id}: '{notification.title}' at {notification.trigger.time}, repeats {notification.trigger.repeats}");
        }

        public static void CancelAllPendingLocalNotifications()
        {
            Debug.Log("[Notifications] all cancelled");
        }
    }
}

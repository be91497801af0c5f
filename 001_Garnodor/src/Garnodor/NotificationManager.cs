using System;
using Garnodor.Utilities;
using UnityEngine;
#if UNITY_ANDROID
using Unity.Notifications.Android;
#endif

namespace Garnodor
{
    public class NotificationManager
    {
        [RuntimeInitializeOnLoadMethod]
        private static void Init()
        {
#if UNITY_ANDROID
            AndroidNotificationCenter.RegisterNotificationChannel(new AndroidNotificationChannel { Id = "easygt_notification_channel", Name = "Notifications" });
#endif
            IAP.Instance.OnFirstPurchased.AddListener((productId, orderId) =>
            {
#if UNITY_ANDROID
                AndroidNotificationCenter.CancelAllScheduledNotifications();
#elif UNITY_IOS || UNITY_IPHONE
                Apple.Notifications.Scheduler.CancelAllPendingLocalNotifications();
#endif
                Debug.Log("Scheduled Notifications are Canceled.");
            });
        }

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
        private static void LateInit()
        {
            SceneManager.OnLevelStart.AddListener(ctx =>
            {
#if UNITY_ANDROID
                AndroidNotificationCenter.CancelAllScheduledNotifications();
#elif UNITY_IOS || UNITY_IPHONE
                Apple.Notifications.Scheduler.CancelAllPendingLocalNotifications();
#endif

#if MISO || USB
                var notifications = GarnodorKeys.GetNotification("MISO_AND_USB", ctx.Difficulty, ctx.LevelMode, ctx.LevelName);
#else
                var notifications = GarnodorKeys.GetNotification("New_User", ctx.Difficulty, ctx.LevelMode, ctx.LevelName);
#endif
                notifications ??= new Notification[0];
                foreach (var notification in notifications)
                {
                    Debug.Log($"Set Notification For：{notification.Title}");
#if UNITY_ANDROID
                    var notif = new AndroidNotification
                    {
                        Title = notification.Title,
                        Text = notification.Content,
                        FireTime = notification.FireTime,
                        RepeatInterval = notification.Interval > 0 ? TimeSpan.FromMinutes(notification.Interval) : null
                    };
                    AndroidNotificationCenter.SendNotification(notif, "easygt_notification_channel");
#elif UNITY_IOS || UNITY_IPHONE
                    var trigger = new Apple.Notifications.TimeIntervalTrigger(notification.FireTime, notification.Interval > 0, TimeSpan.FromMinutes(notification.Interval));
                    var systemNotification = new Apple.Notifications.SystemNotification("com.garnodor.multiplejr.id1448v1", notification.Title, notification.Content, 1, trigger);
                    Apple.Notifications.Scheduler.ScheduleLocalNotification(systemNotification);
#endif
                }
            });
        }
    }
}

// Stand-in for Prime31's Android plug-ins: push registration answers at once, and scheduled notifications are kept by id.
using System;
using System.Collections.Generic;

namespace Prime31
{
    /// <summary>
    /// register raises registrationSucceededEvent before it returns, with "reg-" plus the sender
    /// id, where the plug-in waits for the push service to send back a real registration id.
    /// </summary>
    public class GoogleCloudMessagingManager
    {
        public static event Action<string> registrationSucceededEvent;

        public static void Reset()
        {
            registrationSucceededEvent = null;
        }

        internal static void RaiseRegistrationSucceeded(string _registrationId)
        {
            registrationSucceededEvent?.Invoke(_registrationId);
        }
    }

    public class GoogleCloudMessaging
    {
        public static void register(string _senderId)
        {
            GoogleCloudMessagingManager.RaiseRegistrationSucceeded("reg-" + _senderId);
        }
    }

    public class AndroidNotificationConfiguration
    {
        public long secondsFromNow;
        public string title;
        public bool sound;
        public bool vibrate;
        public int cancelsNotificationId;

        public AndroidNotificationConfiguration(long _secondsFromNow, string _title, string _subtitle, string _tickerText)
        {
            secondsFromNow = _secondsFromNow;
            title = _title;
        }
    }

    public class EtceteraAndroid
    {
        private static int lastId;

        public static readonly Dictionary<int, AndroidNotificationConfiguration> ScheduledNotifications = new Dictionary<int, AndroidNotificationConfiguration>();

        public static int scheduleNotification(AndroidNotificationConfiguration _configuration)
        {
            ScheduledNotifications[++lastId] = _configuration;
            return lastId;
        }

        public static void cancelNotification(int _id)
        {
            ScheduledNotifications.Remove(_id);
        }

        public static void Reset()
        {
            ScheduledNotifications.Clear();
            lastId = 0;
        }
    }
}

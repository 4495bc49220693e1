// Stand-in for the OneSignal push plug-in: EndInit keeps the handlers; a message sent to its object reaches them.
using UnityEngine;

public class OneSignal : MonoBehaviour
{
    public delegate void NotificationOpened(OSNotificationOpenedResult result);
    public delegate void NotificationReceived(OSNotification notification);

    public const string ObjectName = "OneSignalRuntimeObject_KEEP";

    static NotificationOpened opened;
    static NotificationReceived received;
    static OneSignal runtime;

    public class UnityBuilder
    {
        internal string appId;
        internal NotificationOpened opened;
        internal NotificationReceived received;

        public UnityBuilder HandleNotificationOpened(NotificationOpened handler) { opened = handler; return this; }
        public UnityBuilder HandleNotificationReceived(NotificationReceived handler) { received = handler; return this; }

        /// <summary>
        /// Registers the device with no push service here, unlike the plug-in's EndInit, so only
        /// messages sent to the runtime object reach the handlers.
        /// </summary>
        public void EndInit()
        {
            OneSignal.opened = opened;
            OneSignal.received = received;
            if (runtime == null)
            {
                GameObject go = new GameObject(ObjectName);
                DontDestroyOnLoad(go);
                runtime = go.AddComponent<OneSignal>();
            }
            Debug.Log("OneSignal initialized: " + appId);
        }
    }

    public static UnityBuilder StartInit(string appId, string googleProjectNumber)
    {
        return new UnityBuilder { appId = appId };
    }

    static OSNotification Make(string body)
    {
        return new OSNotification { payload = new OSNotificationPayload { body = body } };
    }

    // The device delivers a notification (send OneSignalRuntimeObject_KEEP onPushNotificationReceived BODY).
    void onPushNotificationReceived(string body)
    {
        if (received != null) received(Make(body));
    }

    // The user opens a notification (send OneSignalRuntimeObject_KEEP onPushNotificationOpened BODY).
    void onPushNotificationOpened(string body)
    {
        if (opened != null) opened(new OSNotificationOpenedResult { notification = Make(body) });
    }
}

public class OSNotification
{
    public enum DisplayType { Notification, InAppAlert, None }
    public DisplayType displayType;
    public OSNotificationPayload payload;
}

public class OSNotificationPayload
{
    public string body;
}

public class OSNotificationOpenedResult
{
    public OSNotification notification;
}

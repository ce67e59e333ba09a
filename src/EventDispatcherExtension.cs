/*
 * Lets any MonoBehaviour register for and post events through the EventDispatcher.Instance
 * singleton. Posting passes the calling component as the sender, while registering ignores it.
 */
using System;
using UnityEngine;

public static class EventDispatcherExtension
{
    public static void RegisterListener(this MonoBehaviour sender, EventID eventID, Action<UnityEngine.Component, object> callback)
    {
        EventDispatcher.Instance.RegisterListener(eventID, callback);
    }

    public static void PostEvent(this MonoBehaviour sender, EventID eventID, object param)
    {
        EventDispatcher.Instance.PostEvent(eventID, sender, param);
    }

    public static void PostEvent(this MonoBehaviour sender, EventID eventID)
    {
        EventDispatcher.Instance.PostEvent(eventID, sender, null);
    }
}

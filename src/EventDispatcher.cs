/*
 * Holds, in one lazily made instance, a combined delegate per EventID. RegisterListener chains the
 * callback onto any already stored, so one registered twice runs twice; PostEvent calls the chain
 * in registration order with the sender and parameter, and does nothing for an event with no
 * listeners.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the listeners of each EventID and calls them all when that event is posted.
/// </summary>
public class EventDispatcher
{
    static EventDispatcher instance;
    readonly Dictionary<EventID, Action<Component, object>> _listeners = new Dictionary<EventID, Action<Component, object>>();

    public static EventDispatcher Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new EventDispatcher();
            }
            return instance;
        }
    }

    public void RegisterListener(EventID eventID, Action<Component, object> callback)
    {
        Action<Component, object> _listener;
        _listeners.TryGetValue(eventID, out _listener);
        // A missing key leaves null, and null + callback is the callback alone.
        _listeners[eventID] = _listener + callback;
    }

    public void PostEvent(EventID eventID, Component sender, object param)
    {
        Action<Component, object> _listener;
        if (_listeners.TryGetValue(eventID, out _listener) && _listener != null)
        {
            _listener(sender, param);
        }
    }
}

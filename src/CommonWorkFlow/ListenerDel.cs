namespace CommonWorkFlow {
    /// <summary>
    /// A listener of CEventMonitor: gets the event's name and its object.
    /// </summary>
    public delegate void ListenerDel<T>(string keyName, T cEventObj);
}

//EventDispatcher的事件編號
public enum EventID
{
}

/// <summary>
/// DataEventHandlerFunction 传给处理函数的事件对象
/// </summary>
public class CEvent
{
    public string name;
    public object data;
}

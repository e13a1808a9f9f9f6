/// <summary>
/// Callback shape for handlers with no arguments and no return value.
/// </summary>
public delegate void EventHandlerFunction();

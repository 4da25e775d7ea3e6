/// <summary>
/// Void result callbacks taking nothing, a PayItem, or a PayItem plus a success flag.
/// </summary>
public delegate void EventResultNoParam();
public delegate void EventResultWithPayItem(PayItem payItem);
public delegate void EventResultWithPayItemResult(PayItem payItem, bool success);

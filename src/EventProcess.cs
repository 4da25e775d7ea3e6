/// <summary>
/// Void callback signature that takes a single string key.
/// </summary>
public delegate void PressEventCallback(string _key);

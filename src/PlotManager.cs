/// <summary>
/// Parameterless void callback signature used for plot events.
/// </summary>
public delegate void PlotEvent();

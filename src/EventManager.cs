/// <summary>
/// A parameterless void callback type for event window views.
/// </summary>
public delegate void EventWindowView();

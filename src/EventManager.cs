/// <summary>
/// Delegate type for handlers that receive a single TheEvent argument.
/// </summary>
public delegate void EventFunction(TheEvent e);

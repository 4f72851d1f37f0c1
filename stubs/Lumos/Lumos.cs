// Stand-in for the Lumos analytics SDK: keeps the events it is given, in order, and sends nothing.
using System.Collections.Generic;

public static class Lumos
{
	/// <summary>Each event's name and value (null when none was given).</summary>
	public static readonly List<KeyValuePair<string, object>> events = new List<KeyValuePair<string, object>>();

	public static void Reset () { events.Clear(); }

	public static void Event (string name) { events.Add(new KeyValuePair<string, object>(name, null)); }

	/// <summary>The flag says whether the event may repeat; it is no value.</summary>
	public static void Event (string name, bool repeatable) { Event(name); }

	public static void Event (string name, float value, bool repeatable = false) { events.Add(new KeyValuePair<string, object>(name, value)); }
}

// Stand-in for the Flurry analytics plug-in, not the service: each event is written to the log
// with its parameters.
using System.Collections.Generic;
using UnityEngine;

public class FlurryAnalytics {
	static FlurryAnalytics instance = new FlurryAnalytics();

	public static FlurryAnalytics Instance () { return instance; }

	public void LogEvent (string name) { Debug.Log("Analytics: " + name); }

	public void LogEvent (string name, Dictionary<string, string> parameters, bool timed) {
		Debug.Log("Analytics: " + name + " " + string.Join(", ", parameters));
	}
}

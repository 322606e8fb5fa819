// Stand-in for the analytics service's component: each screen and event is printed, nothing is sent.
using System;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour {
	public void LogScreen(string title) {
		Console.WriteLine("analytics screen: " + title);
	}

	public void LogEvent(string category, string action, string label, long value = 0) {
		Console.WriteLine("analytics event: " + category + " / " + action + " / " + label + " / " + value);
	}
}

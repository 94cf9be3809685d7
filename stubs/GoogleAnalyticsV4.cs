// Stand-in for the Google Analytics component, the analytics service not being reachable here:
// it logs each session, screen, event and exception it is told of.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public void StartSession()
	{
		Debug.Log("Analytics: session started");
	}

	public void LogScreen(string title)
	{
		Debug.Log("Analytics: screen " + title);
	}

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		Debug.Log("Analytics: event " + eventCategory + "/" + eventAction + "/" + eventLabel + " " + value);
	}

	public void LogException(string exceptionDescription, bool isFatal)
	{
		Debug.Log("Analytics: exception " + exceptionDescription + (isFatal ? " (fatal)" : ""));
	}
}

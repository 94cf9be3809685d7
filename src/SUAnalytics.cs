/*
 * Forwards session start, screen views, events and exceptions to an assigned GoogleAnalyticsV4
 * component, whose session Init starts.
 */
using UnityEngine;

public class SUAnalytics : BaseSUUnit
{
	[SerializeField]
	private GoogleAnalyticsV4 analytics;

	public GoogleAnalyticsV4 Analytics{get{ return analytics;}}

	#region implemented abstract members of BaseSUUnit

	public override void Init()
	{
		analytics.StartSession ();
	}

	#endregion

	public void LogScreen(string screen)
	{
		analytics.LogScreen (screen);
	}

	/// <summary>
	/// Arguments pass through unchanged; value is the numeric event value.
	/// </summary>
	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		analytics.LogEvent (eventCategory, eventAction, eventLabel, value);
	}

	public void LogException(string exceptionDescription, bool isFatal)
	{
		analytics.LogException (exceptionDescription, isFatal);
	}

}

/*
 * How a notification's time is given: after a delay, at an exact time, or on a day of the week.
 */
public enum NotificationTimeType
{
	DELAY,
	EXACT_TIME,
	DAY_OF_WEEK
}

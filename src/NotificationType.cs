/*
 * Whether a notification is shown once or repeated.
 */
public enum NotificationType
{
	ONCE,
	REPEAT
}

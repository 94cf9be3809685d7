/*
 * Holds the settings of one scheduled notification as a serializable record: text, icon, sound, a
 * delay or exact time, and a repeat count.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class NotificationItem
{
	public int id,delayTime,exactHour,exactMinute,exactSecond,repeatTimes,delayDate;
	public string title,content,icon,exactDate;
	public bool hasSound;
	public NotificationType notificationType;
	public NotificationTimeType notificationTimeType;
	public DayOfWeek dateInWeek;
}

// Stand-in for Unity's Application: the platform is Android unless set otherwise, OpenURL logs
// the address it would open, and the save folder is settable so that tests keep their own.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static string identifier { get; set; } = "com.example.bubbleshooter";
		public static int targetFrameRate { get; set; }
		public static string persistentDataPath { get; set; } =
			Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "com.example.bubbleshooter");

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}

		internal static void OnLog(string condition, string stackTrace, LogType type)
		{
			if (logMessageReceived != null)
			{
				logMessageReceived(condition, stackTrace, type);
			}
		}
	}
}

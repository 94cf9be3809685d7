// Stand-in for Unity's Debug: prints each message on its own line and hands it to
// Application.logMessageReceived, as Unity's console does.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.WriteLine(text);
			Application.OnLog(text, "", LogType.Log);
		}

		public static void LogException(Exception exception)
		{
			Console.WriteLine(exception.GetType().Name + ": " + exception.Message);
			Application.OnLog(exception.Message, exception.StackTrace, LogType.Exception);
		}
	}
}

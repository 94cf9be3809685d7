// Stand-in for Unity's AndroidJavaObject: no Java here. It answers the calls that look up an
// installed app: UnityPlayer.currentActivity, getPackageManager, and getLaunchIntentForPackage,
// which finds the package in installedPackages or answers null.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		// Not Unity's: the apps installed on the stand-in phone.
		public static readonly List<string> installedPackages = new List<string>();

		readonly string className;

		public AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
		{
			return (T)new AndroidJavaObject(className + "." + fieldName);
		}

		public T Call<T>(string methodName, params object[] args) where T : AndroidJavaObject
		{
			if (methodName == "getLaunchIntentForPackage" && !installedPackages.Contains((string)args[0]))
			{
				return null;
			}
			return (T)new AndroidJavaObject(className + "." + methodName);
		}
	}
}

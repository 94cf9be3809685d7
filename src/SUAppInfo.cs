using UnityEngine;

/*
 * The app's free-coin settings: the coins a rewarded video and a rating pay, and the apps that
 * pay for being installed.
 */
public class SUAppInfo : BaseSUUnit
{
	[System.Serializable]
	public class InstallApp
	{
		public string package;
		public string url;
		public int coin;
		public string name;
		public string description;
		public string icon;
	}

	[System.Serializable]
	public class Configuration
	{
		public int videoCoin;
		public int ratingCoin;
		public InstallApp[] installApps;
	}

	[SerializeField]
	private Configuration config;

	public Configuration Config{ get{ return config; } }

	#region implemented abstract members of BaseSUUnit

	public override void Init()
	{
	}

	#endregion
}

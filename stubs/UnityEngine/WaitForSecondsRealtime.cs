// Stand-in for Unity's WaitForSecondsRealtime: waits in unscaled time, which runs while timeScale is 0.
namespace UnityEngine
{
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float waitUntil;

		public WaitForSecondsRealtime(float time)
		{
			waitUntil = Time.realtimeSinceStartup + time;
		}

		public override bool keepWaiting { get { return Time.realtimeSinceStartup < waitUntil; } }
	}
}

// Stand-in for Unity's Animator: there are no animations here, only whether it runs.
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public void Play(int stateNameHash)
		{
		}
	}
}

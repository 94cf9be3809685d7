// Stand-in for Unity's KeyCode: the keys the game reads.
namespace UnityEngine
{
	public enum KeyCode
	{
		A = 97,
		R = 114,
		RightArrow = 275,
		LeftArrow = 276
	}
}

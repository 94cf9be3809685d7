// Stand-in for Unity's RuntimePlatform: the platforms the scripts test for.
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		WindowsPlayer = 2,
		IPhonePlayer = 8,
		Android = 11,
		WindowsEditor = 7
	}
}

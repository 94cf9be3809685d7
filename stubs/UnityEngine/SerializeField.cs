// Stand-in for Unity's SerializeField: marks a private field as saved with its object, so
// the Engine's Instantiate copies it.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}

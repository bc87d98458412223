// Stand-in for Unity's AudioClip: a named sound of a given length; nothing is played.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; set; }
	}
}

// Stand-in for Unity's Handheld: device calls with nothing to do on this host.
namespace UnityEngine
{
	public static class Handheld
	{
		public static void ClearShaderCache() { }

		public static void Vibrate() { }
	}
}

// Stand-in for UnityEngine's Screen: the window size the host's part sets (default 1024x768) and the cursor lock.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static bool lockCursor;
	}
}

// Stand-in of the Unity engine, written for this game: the screen, sized by EngineLoop.SetScreenSize.
namespace UnityEngine
{
    public enum ScreenOrientation { LandscapeLeft = 3 }

    public static class Screen
    {
        internal static int s_Width = 1024, s_Height = 768;

        public static int width { get { return s_Width; } }
        public static int height { get { return s_Height; } }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
    }
}

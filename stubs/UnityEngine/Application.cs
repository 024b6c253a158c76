// Stand-in of the Unity engine, written for this game: the running application. There is no
// camera device, so a camera authorization request completes and is never granted.
using System.IO;

namespace UnityEngine
{
    public enum SystemLanguage { Chinese = 6, English = 10 }

    public enum UserAuthorization { WebCam = 1 }

    public static class Application
    {
        internal static string s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-persistent-data");

        public static string persistentDataPath { get { return s_PersistentDataPath; } }
        public static bool isPlaying { get { return true; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

        public static AsyncOperation RequestUserAuthorization(UserAuthorization mode)
        {
            return new AsyncOperation { isDone = true };
        }

        public static bool HasUserAuthorization(UserAuthorization mode) { return false; }
    }
}

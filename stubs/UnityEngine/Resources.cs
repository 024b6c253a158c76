// Stand-in of the Unity engine, written for this game: the asset loader. No asset of the game is
// shipped, so nothing is found and null comes back, as Unity answers for a missing asset.
using System;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path) { return null; }
        public static Object Load(string path, Type systemTypeInstance) { return null; }
        public static T Load<T>(string path) where T : Object { return null; }
    }
}

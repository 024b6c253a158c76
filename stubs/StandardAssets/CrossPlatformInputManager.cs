// Replacement of Unity Standard Assets' cross-platform input (namespace
// UnityStandardAssets.CrossPlatformInput). RunnerEntityManager names the namespace in a using
// and calls nothing in it; a namespace exists only through a type, so this class is that type.
namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
    }
}

using UnityEngine;

/// <summary>
/// The application object: created once, as the first scene's object, and kept across scene
/// loads. MonoSingleton instances are added to its GameObject.
/// </summary>
public class WJApplication : MonoBehaviour
{
    public static WJApplication AppInstance { get; private set; }

    void Awake()
    {
        AppInstance = this;
        DontDestroyOnLoad(gameObject);
    }
}

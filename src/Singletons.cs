/*
 * Provides five singleton bases that differ in how the instance is created. MonoSingleton adds it
 * to the WJApplication app object, CustomSingleton to a new unnamed GameObject and
 * ActivatorSingleton to a new GameObject named after the type. PrefabSingleton looks for one
 * already in the scene. The MonoBehaviour versions create or find the instance on first access and
 * cache it in a static field kept separately for each T; Singleton builds a plain new T() when its
 * type is initialised.
 */
using UnityEngine;

/// <summary>
/// 管理器单例基类（继承于Monobehaviour类型单例类，必须要附加到GameObject上才可以使用）
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T sInstance = null;

    public static T Instance
    {
        get
        {
            // Unity's overloaded null check treats a destroyed component as null, so the next
            // access adds a fresh one.
            if (sInstance == null)
            {
                sInstance = WJApplication.AppInstance.gameObject.AddComponent<T>();
            }
            return sInstance;
        }
    }
}

/// <summary>
/// 管理器单例基类（继承于自定义类型单例类）
/// </summary>
public class CustomSingleton<T> : MonoBehaviour where T : CustomSingleton<T>
{
    private static T sInstance = null;
    public static T Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new GameObject().AddComponent<T>();
            }
            return sInstance;
        }
    }
}

/// <summary>
/// 管理器单例基类（继承于Monobehaviour类型单例类，必须要附加到GameObject上才可以使用）
/// </summary>
public class PrefabSingleton<T> : MonoBehaviour where T : PrefabSingleton<T>
{
    private static T sInstance = null;

    public static T Instance
    {
        get
        {
            if (sInstance == null)
            {
                // When no object is found, the error is logged and null returned; the search is
                // tried again on the next access.
                sInstance = FindObjectOfType<T>();
            }
            if (!sInstance)
            {
                Debug.LogError("No Instance");
            }
            return sInstance;
        }
    }
}

/// <summary>
/// 继承于自定义类型单例类
/// </summary>
public class ActivatorSingleton<T> : MonoBehaviour where T : ActivatorSingleton<T>
{
    private static T sInstance = null;
    public static T Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return sInstance;
        }
    }
}

// 默认构造器的无Monobehaviour的单例基类（可用推荐用来继承实现Model类）
public class Singleton<T> where T : new()
{
    protected Singleton() { }
    /// <summary>
    /// Created at type initialisation; the new() constraint requires T to have a public
    /// parameterless constructor.
    /// </summary>
    private static T instance = new T();
    public static T Instance { get { return instance; } }
}

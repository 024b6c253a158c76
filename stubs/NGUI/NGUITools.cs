// Replacement of NGUI's NGUITools for this project, written from the game's calls: adding children
// to the UI (empty, from a prefab, or with a component) and finding a component up the hierarchy.
using UnityEngine;

public static class NGUITools
{
    /// <summary>A new empty child on the parent's layer, at the parent's origin.</summary>
    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        Attach(parent, go);
        return go;
    }

    /// <summary>A copy of the prefab as a child on the parent's layer, at the parent's origin.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        Attach(parent, go);
        return go;
    }

    /// <summary>A new child named after T that holds a new T.</summary>
    public static T AddChild<T>(GameObject parent) where T : Component
    {
        GameObject go = AddChild(parent);
        go.name = typeof(T).Name;
        return go.AddComponent<T>();
    }

    /// <summary>A new child holding a sprite of the atlas, at the given depth.</summary>
    public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName, int depth)
    {
        UISprite sprite = AddChild<UISprite>(go);
        sprite.atlas = atlas;
        sprite.spriteName = spriteName;
        sprite.depth = depth;
        return sprite;
    }

    /// <summary>The T on the object or the nearest of its parents that has one, else null.</summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        return go == null ? null : FindInParents<T>(go.transform);
    }

    public static T FindInParents<T>(Transform trans) where T : Component
    {
        for (; trans != null; trans = trans.parent)
        {
            T comp = trans.GetComponent<T>();
            if (comp != null)
                return comp;
        }
        return null;
    }

    private static void Attach(GameObject parent, GameObject go)
    {
        if (parent != null)
        {
            go.transform.parent = parent.transform;
            go.layer = parent.layer;
        }
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
    }
}

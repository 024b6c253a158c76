using UnityEngine;

// The studio's event delegates (ED): ED_Void_<argument>, e.g. ED_Void_I takes an int.
public delegate void ED_Void();
public delegate void ED_Void_I(int value);
public delegate void ED_Void_S(string value);
public delegate void ED_Void_Go(GameObject go);

namespace ED
{
    // Gesture events of GestureProcessor: the touch point on screen, and for two fingers their
    // spread as well.
    public delegate void ED_Void_V2(Vector2 position);
    public delegate void ED_Void_V2_F(Vector2 position, float distance);
}

using UnityEngine;

/// <summary>
/// Arrow on the UI that shows where its target is while the main camera has lost it: it sits in
/// its limit region at the point nearest the target's place on the screen, turned toward it, and
/// hides while the target is inside the region.
/// </summary>
public class Pointer : MonoBehaviour
{
    public Transform Target;

    protected UISprite mSprite;
    // The region in NGUI units from the screen's bottom left corner.
    protected Vector2 mLimitMin = Vector2.zero;
    protected Vector2 mLimitMax = Vector2.zero;

    public static Pointer Create(Transform target)
    {
        UIAtlas atlas = Resources.Load("UI/NGUI_Atlas/Game/Game", typeof(UIAtlas)) as UIAtlas;
        UISprite sprite = NGUITools.AddSprite(GameObject.Find("UI Root"), atlas, "Pointer", int.MaxValue);
        Pointer pointer = sprite.gameObject.AddComponent<Pointer>();
        pointer.mSprite = sprite;
        pointer.Target = target;
        // Starts hidden; the region is set by the creator before the first frame.
        sprite.alpha = 0f;
        return pointer;
    }

    public void SetLimitRegion(Vector2 min, Vector2 max)
    {
        mLimitMin = min;
        mLimitMax = max;
    }

    // After the target has been moved for the frame.
    void LateUpdate()
    {
        Vector2 screen = WJUtils.Pixel2Ngui(new Vector2(Screen.width, Screen.height));
        Vector3 targetPos = Camera.main.WorldToScreenPoint(Target.position);
        Vector2 pos = WJUtils.Pixel2Ngui(new Vector2(targetPos.x, targetPos.y));
        // Behind the camera the projection is mirrored through the screen's centre.
        if (targetPos.z < 0f)
        {
            pos = screen - pos;
        }

        Vector2 clamped = new Vector2(Mathf.Clamp(pos.x, mLimitMin.x, mLimitMax.x), Mathf.Clamp(pos.y, mLimitMin.y, mLimitMax.y));
        bool isInside = targetPos.z >= 0f && clamped == pos;
        mSprite.alpha = isInside ? 0f : 1f;

        // UI Root's origin is the screen's centre.
        transform.localPosition = new Vector3(clamped.x - screen.x * 0.5f, clamped.y - screen.y * 0.5f, 0f);
        Vector2 dir = pos - clamped;
        transform.localRotation = Quaternion.FromToRotation(Vector3.right, new Vector3(dir.x, dir.y, 0f));
    }
}

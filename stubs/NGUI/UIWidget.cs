// Replacement of NGUI's UIWidget for this project, written from the game's calls: a UI element that
// keeps its depth, colour (alpha is the colour's alpha), size and pivot. Nothing is drawn. The
// depth decides, with its panel's depth, which widget UICamera's touches hit first.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { Top = 1, Center = 4, Bottom = 7 }

    public int depth;
    public Color color = Color.white;
    public Pivot pivot = Pivot.Center;
    public int width = 100;
    public int height = 100;

    public float alpha
    {
        get { return color.a; }
        set { color.a = Mathf.Clamp01(value); }
    }

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }

    /// <summary>Puts the widget on whole pixels at its natural scale.</summary>
    public void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), pos.z);
        transform.localScale = Vector3.one;
    }

    /// <summary>Where the pivot lies in the widget's rectangle, from (0, 0) bottom left to (1, 1) top right.</summary>
    internal Vector2 pivotOffset
    {
        get
        {
            int p = (int)pivot;
            return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
        }
    }
}

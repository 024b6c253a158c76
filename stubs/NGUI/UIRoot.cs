// Replacement of NGUI's UIRoot for this project, written from the game's calls: the top of the UI,
// which measures the UI in units of a screen activeHeight units tall, whatever the screen's pixels.
// It scales itself so that these units fill the view of an orthographic camera of size 1; a
// screen pixel is activeHeight / Screen.height units (WJUtils.Pixel2Ngui).
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;

    public int activeHeight
    {
        get { return manualHeight; }
    }

    void Awake()
    {
        UpdateScale();
    }

    void Update()
    {
        UpdateScale();
    }

    private void UpdateScale()
    {
        float size = 2f / activeHeight;
        transform.localScale = new Vector3(size, size, size);
    }
}

// Replacement of NGUI's UIInput for this project, written from the game's calls: a text field whose
// value shows in its label. With savedAs set, the value is kept in PlayerPrefs under that key and
// read back when the field starts (the label keeps its text if nothing was saved). No keyboard is
// shown here; the value is set by code.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    public Color activeTextColor = Color.white;   // the label's colour while typing
    public string savedAs;

    [SerializeField] private string mValue = string.Empty;

    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value ?? string.Empty;
            if (label != null)
                label.text = mValue;
            if (!string.IsNullOrEmpty(savedAs))
                PlayerPrefs.SetString(savedAs, mValue);
        }
    }

    void Start()
    {
        if (string.IsNullOrEmpty(savedAs))
            return;
        string saved = PlayerPrefs.GetString(savedAs);
        if (!string.IsNullOrEmpty(saved))
            value = saved;
    }
}

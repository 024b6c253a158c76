// Replacement of NGUI's UILabel for this project, written from the game's calls: a widget that keeps
// its text (and the colour, size and depth of UIWidget). Nothing is drawn.
public class UILabel : UIWidget
{
    public string text = string.Empty;
}

// Replacement of NGUI's UISprite for this project, written from the game's calls: a widget showing
// one named image of an atlas. Only the names are kept; no atlas art is shipped and nothing is drawn.
public class UISprite : UIBasicSprite
{
    public UIAtlas atlas;
    public string spriteName;
}

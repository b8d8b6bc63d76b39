// Stand-in for NGUI's UISprite: a widget that shows one named sprite of an atlas.
public class UISprite : UIWidget
{
    public string spriteName = "";
}

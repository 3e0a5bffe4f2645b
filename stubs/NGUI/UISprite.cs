// Stand-in for NGUI's UISprite: a widget that remembers its sprite name, atlas and fill amount.
public class UISprite : UIWidget
{
    public string spriteName;
    public UIAtlas atlas;
    public float fillAmount = 1f;
}

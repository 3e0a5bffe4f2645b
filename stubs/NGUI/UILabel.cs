// Stand-in for NGUI's UILabel: a widget that remembers its text.
public class UILabel : UIWidget
{
    public string text = "";
}

// Stand-in for the NGUI library's UISprite: state only, renders nothing.
public class UISprite : UIWidget
{
	// The name of the atlas picture shown.
	public string spriteName = "";
}

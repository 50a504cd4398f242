// Stand-in for the NGUI library's UILabel: state only, renders nothing.
public class UILabel : UIWidget
{
	public string text = "";
}

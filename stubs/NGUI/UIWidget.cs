// Stand-in for the NGUI library's UIWidget, the base of UISprite and UILabel: state only, renders nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	// 0 is fully transparent, 1 fully opaque.
	public float alpha = 1f;
	// Draw order inside the panel; kept, not used.
	public int depth;

	// NGUI sizes the widget to its art here; there is no art, so nothing changes.
	public void MakePixelPerfect()
	{
	}
}

// Stand-in for the NGUI library's UIDraggablePanel: the scroll settings only, no dragging.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	// The axes the panel may move along; both of the game's scroll panels are horizontal.
	public Vector3 scale = new Vector3(1f, 0f, 0f);

	// NGUI keeps the panel it scrolls on the same object.
	public UIPanel panel
	{
		get { return GetComponent<UIPanel>(); }
	}
}

// Stand-in for the NGUI library's UIStretch: keeps its camera, sizes nothing.
using UnityEngine;

public class UIStretch : MonoBehaviour
{
	public Camera uiCamera;
}

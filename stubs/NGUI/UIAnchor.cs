// Stand-in for the NGUI library's UIAnchor: keeps its camera, places nothing.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public Camera uiCamera;
}

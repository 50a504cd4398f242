// Stand-in for the NGUI library's UIPanel: state only. A disabled panel hides the widgets under it.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public Transform cachedTransform
	{
		get { return transform; }
	}
}

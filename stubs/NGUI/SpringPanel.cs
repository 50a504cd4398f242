// Stand-in for the NGUI library's SpringPanel: moves the panel to its target at once instead of easing.
using UnityEngine;

public static class SpringPanel
{
	public static void Begin(GameObject go, Vector3 pos, float strength)
	{
		go.transform.localPosition = pos;
	}
}

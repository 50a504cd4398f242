// Stand-in for the NGUI library's UICamera: no ray casting; the host and tests name the widget that is touched.
using UnityEngine;

public static class UICamera
{
	// A touch reaches an object that is active and whose collider, if it has one, is enabled.
	public static bool Reaches(GameObject go)
	{
		if(go == null || !go.activeInHierarchy) return false;
		Collider col = go.collider;
		return col == null || col.enabled;
	}

	// Finger down on the object: OnPress(true). False when the touch cannot reach it.
	public static bool Press(GameObject go)
	{
		if(!Reaches(go)) return false;
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		return true;
	}

	// Finger up: OnPress(false) to the object that was pressed, if it is still active.
	public static void Release(GameObject go)
	{
		if(go == null || !go.activeInHierarchy) return;
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
	}

	// Press, release, then OnClick if the object can still be touched. False when no click arrived.
	public static bool Click(GameObject go)
	{
		if(!Press(go)) return false;
		Release(go);
		if(!Reaches(go)) return false;
		go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		return true;
	}
}

using UnityEngine;

/// <summary>
/// Drives the success screen, the sibling of UIFailed. DRAVINIA_UIManager calls SetSuccessPage on
/// every SuccessScene, SuccessUpdate every frame of it, and DestroySuccessPage before the clone
/// goes.
/// </summary>
public class UISuccess : MonoBehaviour
{
	public void SetSuccessPage()
	{
	}

	public void SuccessUpdate()
	{
	}

	public void DestroySuccessPage()
	{
	}
}

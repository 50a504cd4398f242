// Stand-in for the NGUI library's UIButtonMessage: forwards a touch on its object as the message named in functionName.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnPress,
		OnRelease
	}

	// Receiver of the message; null means this button's own object.
	public GameObject target;
	public string functionName = "";
	public Trigger trigger = Trigger.OnClick;
	// Also send to every active object under the target.
	public bool includeChildren;

	void OnClick()
	{
		if(enabled && trigger == Trigger.OnClick) Send();
	}

	void OnPress(bool isPressed)
	{
		if(enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))) Send();
	}

	void Send()
	{
		if(string.IsNullOrEmpty(functionName)) return;
		GameObject receiver = target;
		if(receiver == null) receiver = gameObject;

		if(includeChildren)
		{
			Transform[] all = receiver.GetComponentsInChildren<Transform>();
			for(int i = 0; i < all.Length; i++)
			{
				all[i].gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}

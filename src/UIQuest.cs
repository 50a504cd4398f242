/*
 * Empty MonoBehaviour: its constructor, Start and Update do nothing.
 */
using UnityEngine;

public class UIQuest : MonoBehaviour 
{
	public UIQuest()
	{

	}
	void Start() 
	{

	}

	void Update() 
	{

	}
}

using UnityEngine;
using System.Collections;
using System.Diagnostics;

/// <summary>
/// Reconnect dialog: No ends the process, Yes hides both buttons, shows the loading sprite and
/// retries after one second.
/// </summary>
public class UIReconnect : MonoBehaviour 
{
	// Asset
	MainRoot 					MainRootScript;
	SqlTableEditor 				SqlTableScript;
	DRAVINIA_UIManager 				UIManagerScript;		
		
	UISprite					ReconnectLoadingSprite;

	GameObject					ReconnectNoButton;
	GameObject					ReconnectYesButton;
				

	public UIReconnect()
	{
		
	}
		
	/// <summary>
	/// Expects "MainRoot" with MainRoot and SqlTableEditor components and "MainGUIObject" with
	/// DRAVINIA_UIManager; a missing object throws here.
	/// </summary>
	void Awake()
	{
		GameObject MainObject = GameObject.Find("MainRoot");
		MainRootScript = MainObject.GetComponent<MainRoot>();	
		SqlTableScript = MainObject.GetComponent<SqlTableEditor>();	
		
		GameObject MainGUIObject = GameObject.Find("MainGUIObject");
		UIManagerScript = MainGUIObject.GetComponent<DRAVINIA_UIManager>();	
	}			
	
	public void OnReconnectNo() 
	{
		// Cancel => exit game
		Process.GetCurrentProcess().Kill();
	}
	
	public void OnReconnectYes()
	{
		// Hiding both buttons stops a second retry from starting while one is pending.
		ReconnectNoButton.SetActive(false);
		ReconnectYesButton.SetActive(false);
		ReconnectLoadingSprite.enabled = true;
		
		StartCoroutine(QueryCoroutine());			
	}
	
	IEnumerator QueryCoroutine()
	{		
		// Gives the loading sprite one second on screen before the query runs.
		yield return new WaitForSeconds(1f);
		
		// Is not connect reset to the first global database table access by calling
		if(MainRootScript.ConnectDatabase == false) {
			MainRootScript.ConnectDatabaseGameInfo();
			// Still offline: the popup comes back with its buttons, as for a failed query.
			if(MainRootScript.ConnectDatabase == false) {
				MainRootScript.OpenPopupWindow();
			}
		}
		else {			
			// Inquiry to re-connect query
			if(SqlTableScript.UpdateQueryReconnect() == false) {
				// When the query fails the buttons stay hidden here; ReleaseReconnectPage brings
				// them back.
				MainRootScript.OpenPopupWindow();
			}
			else {
				UIManagerScript.DestroyReconnectPopup(true);
			}
		}			
		
	}
	
	public void ReleaseReconnectPage()
	{
		ReconnectNoButton.SetActive(true);
		ReconnectYesButton.SetActive(true);
		ReconnectLoadingSprite.enabled = false;
	}
	
	
	/// <summary>
	/// Must run before OnReconnectYes or ReleaseReconnectPage, which use the references found here.
	/// </summary>
	public void SetReconnectPage()
	{
		ReconnectNoButton = GameObject.Find("ReconnectNoButton");
		ReconnectYesButton = GameObject.Find("ReconnectYesButton");

		GameObject GameObj = GameObject.Find( "ReconnectLoadingSprite" );
		ReconnectLoadingSprite = GameObj.GetComponent<UISprite>();	        	
		ReconnectLoadingSprite.enabled = false;					
	}
			
	
	/// <summary>
	/// Only drops references; the scene objects are left for their owner to destroy.
	/// </summary>
	public void DestroyPage()
	{
		ReconnectLoadingSprite = null;
		
		ReconnectNoButton = null;
		ReconnectYesButton = null;	
	}
}

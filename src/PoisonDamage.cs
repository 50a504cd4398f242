/*
 * Delayed poison hit: after a short countdown it passes its damage and fPoisonDelaySec to each
 * Player-tagged child of the object named Player, then destroys itself half a second later.
 */
using UnityEngine;

public class PoisonDamage : MonoBehaviour {
	[HideInInspector]
	public float fHitDamage;
	
	private bool bPoisonDelay = true;
	public float fPoisonDelaySec = 3.0f;
	public float fPoisonDestroySec = 0.3f;
	
	void Update() {
		
		if(bPoisonDelay)
		{
			// The countdown runs on fPoisonDestroySec, 0.3 s by default, and SetPoisonDamageValue
			// does not change it.
			fPoisonDestroySec -= Time.deltaTime;
			
			if(fPoisonDestroySec <= 0.0f)
			{
				fPoisonDestroySec = 0.0f;
				bPoisonDelay = false;
				
				// 데미지를 계산해서		
				UpatePoisonDamage();
				
				Destroy(gameObject, 0.5f);
			}	
		}
	}
	
	public void SetPoisonDamageValue(float fDamage, float fDelaySec)
	{
		fHitDamage = fDamage;
		
		bPoisonDelay = true;
		fPoisonDelaySec = fDelaySec;
	}
	
	void UpatePoisonDamage()
	{
		GameObject objPlayer = GameObject.Find("Player");
		
		
		for(int i=0; i<objPlayer.transform.childCount; i++)
		{
			Transform PlayerObj = objPlayer.transform.GetChild(i);
			if(PlayerObj.tag == "Player")
			{	
				PlayerAnimation PlayerAni = PlayerObj.GetComponent<PlayerAnimation>();
				PlayerAni.UpdatePoisonDamage(fHitDamage, fPoisonDelaySec);
			}		
		}
	}
}

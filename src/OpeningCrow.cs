/*
 * Plays the idle animation once on start and destroys the crow one second after that animation
 * stops. CrowSoundEvent plays the caw clip and triggers the wing sound.
 */
using UnityEngine;

public class OpeningCrow : MonoBehaviour {
	
	private CrowWingSound	WingScript;
	
	private bool			bIdlePlay;
	
	public Animation		AnimationComponent;
	public AnimationClip	IdleClip;
	
	
	public AudioSource		audioSource;
	public AudioClip		CrowClip;
	
	// Use this for initialization
	void Start () {
		
		GameObject		CrowEffObj	= GameObject.Find("CrowWingSound");
		WingScript					= CrowEffObj.GetComponent<CrowWingSound>();
		
		
		IdlePlay();
	}

	void OnDestroy() {
		IdleClip				= null;
		CrowClip				= null; 
	}
	
	// Update is called once per frame
	void Update () {
		// The condition stays true after the clip ends, so Destroy with its delay is called again
		// each frame until the object is gone.
		if( bIdlePlay && !AnimationComponent.IsPlaying(IdleClip.name) )
			Destroy(this.gameObject, 1f);
	}
	
	void LateUpdate() {
		
	}
	
	
	public void IdlePlay() {
		if( !bIdlePlay )								
		{
			AnimationComponent.Play(IdleClip.name);
			bIdlePlay = true;
		}
	}
	
	public void CrowSoundEvent() {  // 까마귀가 우는 소리
		
		audioSource.clip = CrowClip;
		audioSource.Play();
		WingScript.CrowWingSoundPlay();
	}
	
}

/*
 * Loops a breath clip at volume 0.6. After StopBreathSound it fades the clip out in Update and
 * then stops it, while InstantStopSound cuts it at once.
 */
using UnityEngine;

public class OpeningBreathSound : MonoBehaviour {

	public AudioSource		audioSource;
	public AudioClip		BreathSoundClip;


	private bool		bCloseSound;

	void OnDestroy() {
		BreathSoundClip	= null;
	}

	// Update is called once per frame
	void Update () 
	{
		if( bCloseSound )
		{
			// Volume falls by 0.1 per second, so 0.6 fades out in about six seconds.
			float	fSoundDown = 0.1f * Time.smoothDeltaTime;
			audioSource.volume = audioSource.volume - fSoundDown;

			if( audioSource.volume <= 0f )
			{
				audioSource.volume	= 0f;
				audioSource.Stop();				

				bCloseSound			= false;
			}
		}
	}
		


	public void BreathSoundPlay() {
		audioSource.loop		= true;
		audioSource.volume 		= 0.6f;
		audioSource.clip 		= BreathSoundClip;
		audioSource.Play();
	}

	public void StopBreathSound() {
		audioSource.loop		= false;

		bCloseSound			= true;
	}

	public void InstantStopSound() {
		audioSource.loop		= false;
		audioSource.Stop();
	
	}
}

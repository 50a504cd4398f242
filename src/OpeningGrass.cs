/*
 * Plays one of the first two idle clips, chosen at random, only once; Random.Range(0, 2) gives 0
 * or 1, so IdleClip needs at least two entries.
 */
using UnityEngine;

public class OpeningGrass : MonoBehaviour {
		
	private bool			bIdlePlay;
	
	public Animation		AnimationComponent;
	public AnimationClip[]	IdleClip;
	
	
	
	// Use this for initialization
	void Start () {
		
		
		IdlePlay();
	}
	
	
	public void IdlePlay() {
		if( !bIdlePlay )								
		{
			int	RandCheck = Random.Range(0,2);
			AnimationComponent.Play(IdleClip[RandCheck].name);
			bIdlePlay = true;
		}
	}
}

/*
 * On start, plays the first or second idle clip at random, so IdleClip needs at least two entries.
 */
using UnityEngine;

public class OpeningGrassAnimation : MonoBehaviour {
		
	public Animation		AnimationComponent;
	public AnimationClip[]	IdleClip;
	
	
	
	// Use this for initialization
	void Start () {
		
		int	RandCheck = Random.Range(0,2);
		AnimationComponent.Play(IdleClip[RandCheck].name);

	}
	
}

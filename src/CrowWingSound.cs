/*
 * Plays the assigned crow clip through the given AudioSource on request and drops the clip
 * reference when destroyed.
 */
using UnityEngine;

public class CrowWingSound : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip CrowSoundClip;

    void OnDestroy()
    {
        CrowSoundClip = null;
    }

    public void CrowWingSoundPlay()
    {
        audioSource.clip = CrowSoundClip;
        audioSource.Play();
    }
}

/*
 * Plays one of three menu or build clips through a single AudioSource with PlayOneShot, so a new
 * sound overlaps any sound still playing instead of cutting it off.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
    [SerializeField] private AudioSource sfxAudioSource;
    [SerializeField] private AudioClip selectMenuSFX;
    [SerializeField] private AudioClip cancelMenuSFX;
    [SerializeField] private AudioClip buildRoomCompleteSFX;

    public void PlaySelectMenuSFX () {
        sfxAudioSource.PlayOneShot (selectMenuSFX);
    }

    public void PlayCancelMenuSFX () {
        sfxAudioSource.PlayOneShot (cancelMenuSFX);
    }

    public void PlayBuildRoomCopmleteSFX () {
        sfxAudioSource.PlayOneShot (buildRoomCompleteSFX);
    }
}

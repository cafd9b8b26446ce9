/*
 * Puts a random patient sprite on the paramedic stretcher and drives the stretcher's Animator with
 * FadeIn or FadeOut triggers.
 */
using UnityEngine;

public class MasterLiftPatientSpawnerHandler : MonoBehaviour {
    [SerializeField] private SOCacheLoader soCacheLoader;
    [SerializeField] private GameObject paramedicStretcher;

    //A patient comes on the stretcher as it fades in
    public void ParamedicStretcherFadeIn () {
        Sprite[] patientSprites = soCacheLoader.patientLiftSprites;
        // Integer Random.Range excludes the maximum, so the index is 0 to Length-1; an empty array
        // throws.
        paramedicStretcher.GetComponent<SpriteRenderer> ().sprite = patientSprites[Random.Range (0, patientSprites.Length)];
        PlayStretcherAnimation ("FadeIn");
    }

    public void ParamedicStretcherFadeOut () {
        PlayStretcherAnimation ("FadeOut");
    }

    private void PlayStretcherAnimation (string trigger) {
        // The Animator is enabled first because the scene creates it disabled.
        paramedicStretcher.GetComponent<Animator> ().enabled = true;
        paramedicStretcher.GetComponent<Animator> ().SetTrigger (trigger);
    }
}

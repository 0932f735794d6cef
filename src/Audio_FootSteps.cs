/*
 * Sets the effects volume from saved settings and plays a random footstep clip.
 */
using UnityEngine;

public class Audio_FootSteps : MonoBehaviour {

    public AudioClip[] footSteps;
	// Use this for initialization
	void Start () {
        SetFXVolume();
	}

    void SetFXVolume()
    {
        // A saved 0, which a missing key also reads as, means full volume.
        audio.volume = PlayerPrefs.GetFloat("AudioFX") == 0 ? 1 : PlayerPrefs.GetFloat("AudioFX");
    }



    void PlayFootSteps()
    {
        audio.clip = footSteps[Random.Range(0, footSteps.Length)];
        audio.Play();
    }
}

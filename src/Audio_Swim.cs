using UnityEngine;
//THIS CLASS PLAYS THE SWIM SOUNDS
public class Audio_Swim : MonoBehaviour {
    public AudioClip[] swimSounds;

    //INIT IN
	void Start () {
	
	}

    //PLAY SWIM SOUNDS
    void PlaySwimSounds()
    {
        // Picks a random clip each call; swimSounds must not be empty or the index throws.
        audio.clip = swimSounds[Random.Range(0, swimSounds.Length)];
        audio.Play();
    }
}

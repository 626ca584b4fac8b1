/*
 * Plays its clip once on start and destroys its object after two seconds of accumulated frame
 * time.
 */
using UnityEngine;

public class Vzriv : MonoBehaviour{
	float schetchik_vremeni;
	public AudioClip clip;

	void Start(){
		Play_Audio(clip);
	}

	void Update(){
		schetchik_vremeni += Time.deltaTime;
		if (schetchik_vremeni >= 2f){
			Destroy(gameObject);
		}
	}

	void Play_Audio(AudioClip clip){
		GetComponent<AudioSource>().PlayOneShot(clip);
	}
}

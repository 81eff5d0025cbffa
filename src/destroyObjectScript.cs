/*
 * Plays an optional explosion sound once at start, then destroys its own object after destroyTime
 * seconds.
 */
using UnityEngine;

public class destroyObjectScript : MonoBehaviour {

    public float destroyTime=3;
    public AudioClip explosionSound;

	// Use this for initialization
	void Start () {
	if(explosionSound)
	{
	   // Needs an AudioSource on the same object whenever a clip is assigned.
	   GetComponent<AudioSource>().PlayOneShot(explosionSound, 1);
	}	
	// Scheduled even without a sound, so with the default 3 the object always disappears three
	// seconds after Start.
	Destroy(gameObject, destroyTime);
	}
}

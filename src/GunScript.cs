/*
 * When a Car-tagged collider enters the trigger, its parent Rigidbody is pushed by pushVector. The
 * push animation and sound play only if they are assigned.
 */
using UnityEngine;

public class gunScript : MonoBehaviour
{
public GameObject animateObject;
public Vector3 pushVector;
public AudioClip sound;
	// Use this for initialization
	void Start ()
		{
		}

	void OnTriggerEnter(Collider col)
		{
		if (col.tag == "Car")
			{
			col.GetComponentInParent<Rigidbody>().AddForce(pushVector);
			if (animateObject)
				{
			    animateObject.GetComponent<Animation>().Play ("push");
				}
			if (sound)
				{
				GetComponent<AudioSource>().PlayOneShot(sound);
				}
			}
		}
}

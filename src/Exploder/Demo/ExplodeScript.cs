/*
 * On Start, plays the explosion sound and moves the scene's shared Exploder to this object. It
 * then fires the Exploder using the force, radius and fragment values set in the Inspector.
 */
using UnityEngine;

namespace Exploder.Demo
{
public class explodeScript : MonoBehaviour {

public ExploderObject exploder;
public AudioClip explosionSound;
	// Use this for initialization
	void Start () 
		{
		GameObject exp = GameObject.Find ("Exploder");
		exploder = exp.GetComponent<ExploderObject> ();

		GetComponent<AudioSource>().PlayOneShot(explosionSound, 1);
		exploder.transform.position = transform.position;
		exploder.ExplodeSelf = false;
		exploder.Force = force;
		exploder.TargetFragments = fragments;
		exploder.Radius = radius;
		exploder.UseForceVector = false;
		exploder.Explode ();
		}

public float force = 10;
public float radius = 1;
	public int fragments = 10;
int physicsSteps;

	void FixedUpdate ()
		{
		physicsSteps ++;
		// The capsule collider stays enabled for only the first physics step. It is turned off on
		// the second FixedUpdate call.
		if (physicsSteps > 1)
			{
			GetComponent<CapsuleCollider>().enabled = false;
			}
		}
	}
}

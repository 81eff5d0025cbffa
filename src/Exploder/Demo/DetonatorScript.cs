/*
 * Each frame, watches the parent rocket's isCollide flag. When the flag is set, it moves the
 * scene's shared Exploder to this object and fires a small fixed-size explosion.
 */
using UnityEngine;

namespace Exploder.Demo
{
public class detonatorScript : MonoBehaviour {

public ExploderObject exploder;
public GameObject parent;
	// Use this for initialization
	void Start () 
		{
		GameObject exp = GameObject.Find ("Exploder");
		if (exp) 
			{
			exploder = exp.GetComponent<ExploderObject> ();
			}
		}
	
	// Update is called once per frame
	void Update () 
		{
		if (parent.GetComponent<rocketScript> ().isCollide)
			{
			exploder.transform.position = transform.position;
			exploder.ExplodeSelf = false;
			exploder.Force = 20;
			exploder.TargetFragments = 10;
			exploder.Radius = 1;
			exploder.UseForceVector = false;
			exploder.Explode ();
			// Clearing the flag makes the explosion fire once per collision, not on every frame.
			parent.GetComponent<rocketScript> ().isCollide = false;
			}
		}
	}
}

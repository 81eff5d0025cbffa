using UnityEngine;

public class disableControlsTriggerScript : MonoBehaviour
{
public GameObject mainSceneObject;
	// Use this for initialization
	void Start ()
		{
		
		}
	
	// Update is called once per frame
	void Update () 
		{
		
		}


	void OnTriggerEnter(Collider col)
		{
		// Only an object tagged Player sets the flag; the main scene reacts to it.
		if (col.tag == "Player")
			{
			mainSceneObject.GetComponent <mainSceneScript> ().isDisableControlsTriggerTouch = true;
			}
		
		}
}

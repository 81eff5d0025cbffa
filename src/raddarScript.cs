using UnityEngine;

public class raddarScript : MonoBehaviour
{
	// The last other car that entered the radar.
	public GameObject target;

	void OnTriggerEnter (Collider col)
	{
		if (col.tag == "Car" && col.gameObject != transform.parent.gameObject)
			target = col.gameObject;
	}
}

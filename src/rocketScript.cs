using UnityEngine;

public class rocketScript : MonoBehaviour
{
	// The launcher that holds the rocket.
	public GameObject parent;
	public bool isLaunch;
	public GameObject target;
	public bool isCollide;
	public float speed = 40f;

	// Once launched it flies toward its target, or straight ahead without one.
	void Update ()
	{
		if (!isLaunch)
			return;
		if (target)
			transform.LookAt(target.transform);
		transform.position = transform.position + transform.rotation * new Vector3(0, 0, speed * Time.deltaTime);
	}

	void OnTriggerEnter (Collider col)
	{
		if (col.GetComponentInParent<CarControl>() != parent.transform.GetComponentInParent<CarControl>())
			isCollide = true;
	}
}

using UnityEngine;

public class CarCameras : MonoBehaviour
{
	public Transform target;
	public bool isGameOver;
	public float distance = 6f;
	public float height = 3f;

	// Follows the target from behind and above; once the game is over it stays and keeps looking at it.
	void Update ()
	{
		if (!target)
			return;
		if (!isGameOver)
			transform.position = target.position + target.rotation * new Vector3(0, height, -distance);
		transform.LookAt(target);
	}
}

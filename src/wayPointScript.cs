using UnityEngine;

public class wayPointScript : MonoBehaviour
{
	// The checkpoints that follow this one; a car takes the first.
	public GameObject[] nextTargets;
	// The squared forward speed a bot may hold near this checkpoint; 0 sets no limit.
	public float speed;
}

// Stand-in for the vehicle physics asset's StuntDetect: the stunt score it keeps; no stunt is detected here.
using UnityEngine;

public class StuntDetect : MonoBehaviour
{
	public float score;
}
